/*
 * Checks IPv4 network arithmetic on a /24 host address, an invalid mask, and splitting a /16 into
 * /19 subnets.
 */
using System;
using System.Linq;
using BelriTra.Core.Util;
using Xunit;

namespace BelriTra.Tests.Core
{
    public class IPv4Tests
    {
        [Theory]
        [InlineData("24")]
        [InlineData("255.255.255.0")]
        public void NetworkOfAnAddress(string mask)
        {
            var net = IPv4.GetIPNetwork("192.168.1.77", mask);

            Assert.Equal(24, net.IPV4Mask_Bits);
            Assert.Equal("192.168.1.0", net.IPV4Address_Net);
            Assert.Equal("192.168.1.1", net.IPV4Address_First);
            Assert.Equal("192.168.1.254", net.IPV4Address_Last);
            // 192 × 2^24 + 168 × 2^16 + 1 × 2^8 + 254 = 3232236030.
            Assert.Equal(3232236030L, net.IPV4Dec_Last);
            Assert.Equal("192.168.1.255", net.IPV4Address_Broadcast);
            // A /24 network has 2^8 − 2 = 254 hosts, leaving out the network and broadcast
            // addresses.
            Assert.Equal(254, net.NumberOfHosts);
            // The hex form is of the host address itself (77 = 0x4D), not the network, written in
            // upper-case IPv4-mapped notation.
            Assert.Equal("::ffff:C0A8:014D", net.IPV4Address_Hex);
        }

        [Fact]
        public void MaskOverThirtyTwoBitsIsRefused()
        {
            var net = IPv4.GetIPNetwork("10.0.0.1", "33");

            // The bad mask is only reported when NumberOfHosts is read, not by GetIPNetwork.
            var ex = Assert.Throws<Exception>(() => net.NumberOfHosts);
            Assert.Equal("Subnet bit mask invalid or not supported!", ex.Message);
        }

        [Fact]
        public void SubnetsCoverTheNetwork()
        {
            var subnets = IPv4.GetIPSubnets("10.0.7.9", "16", "255.255.224.0");

            Assert.Equal(new[] { "10.0.0.0", "10.0.32.0", "10.0.64.0", "10.0.96.0", "10.0.128.0", "10.0.160.0", "10.0.192.0", "10.0.224.0" },
                subnets.Select(p => p.IPV4Address_Net));
            Assert.All(subnets, p => Assert.Equal(19, p.IPV4Mask_Bits));
            Assert.Equal("10.0.31.255", subnets[0].IPV4Address_Broadcast);
        }

        [Fact]
        public void NoSubnetsWhenTheSubnetMaskIsShorter()
        {
            // A subnet mask shorter than the network mask yields no subnets.
            Assert.Empty(IPv4.GetIPSubnets("10.0.0.0", "24", "16"));
        }
    }
}
