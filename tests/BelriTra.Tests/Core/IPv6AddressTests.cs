/*
 * Checks how IPv6Address.Get expands and shortens addresses, and how it classifies them. The
 * expected type and usage texts, spacing and markup included, must match the output character for
 * character.
 */
using BelriTra.Core.Util;
using Xunit;

namespace BelriTra.Tests.Core
{
    public class IPv6AddressTests
    {
        [Fact]
        public void GlobalUnicastHasLongAndShortForms()
        {
            var ip = IPv6Address.Get("2001:db8:85a3::8a2e:370:7334");

            // Each group is padded to four digits, and "::" fills the two missing groups (8 − 6
            // given).
            Assert.Equal("2001:0db8:85a3:0000:0000:8a2e:0370:7334", ip.LongAddress);
            Assert.Equal("2001:db8:85a3::8a2e:370:7334", ip.ShortAddress);
            Assert.Equal("Unicast Address", ip.Type1);
            Assert.Equal("64", ip.Prefix);
        }

        /// <summary>
        /// Leading zeros are dropped and the longest zero run becomes "::". A "/128" suffix is
        /// accepted.
        /// </summary>
        [Theory]
        [InlineData("2001:0db8:0000:0000:0000:0000:0000:0001", "2001:db8::1")]
        [InlineData("0000:0000:0000:0000:0000:0000:0000:0001/128", "::1")]
        [InlineData("fe80:0000:0000:0000:0000:0000:0000:0000", "fe80::")]
        public void ShortFormDropsLeadingZerosAndTheLongestZeroRun(string address, string shortForm)
        {
            Assert.Equal(shortForm, IPv6Address.Get(address).ShortAddress);
        }

        [Fact]
        public void LinkLocalWithEui64GivesTheMac()
        {
            var ip = IPv6Address.Get("fe80::211:22ff:fe33:4455");

            Assert.Equal("Link Local address", ip.Type1);
            Assert.True(ip.IsEUI64);
            Assert.Equal("EUI-64 address", ip.Type2);
            // The ff:fe in the middle marks EUI-64. The MAC joins the bytes around it and flips
            // bit 0x02 of the first byte: 02 becomes 00, and a8 becomes aa.
            Assert.Equal("00-11-22-33-44-55", ip.MAC);
            Assert.Equal("aa-bb-cc-dd-ee-ff", IPv6Address.Get("fe80::a8bb:ccff:fedd:eeff").MAC);
        }

        [Theory]
        [InlineData("ff02::1", "2 = Link-local", " Link-local scope all-nodes multicast address")]
        [InlineData("ff04::9", "4 = Admin-local", "Undefined or not recognized")]
        [InlineData("ff05::1:3", "5 =Site-local", " All DHCP Server Administration multicast")]
        public void MulticastHasScopeAndUsage(string address, string scope, string usage)
        {
            var ip = IPv6Address.Get(address);

            Assert.Equal("Multicast Address", ip.Type1);
            Assert.Equal(scope, ip.MulticastScopeId);
            Assert.Equal(usage, ip.MulticastUsage);
        }

        [Fact]
        public void SixToFourCarriesItsIPv4()
        {
            var ip = IPv6Address.Get("2002:c000:0280::1");

            Assert.Equal("6to4 Address", ip.Type1);
            // The 32 bits after 2002 are the IPv4 address: c000:0280 = 192.0.2.128.
            Assert.Equal("192.0.2.128", ip.IPV4Address);
        }

        [Fact]
        public void TeredoShowsItsServerIPv4()
        {
            var ip = IPv6Address.Get("2001:0:4136:e378:8000:63bf:3fff:fdd2");

            Assert.Equal("Terodo Tunneling address", ip.Type1);
            // The server address is 4136:e378 read directly: 0x41 = 65, 0x36 = 54, 0xe3 = 227,
            // 0x78 = 120.
            Assert.Contains("Teredo Server IPv4:<span class='bold fcPink01 '>65.54.227.120", ip.IPV4Address);
            // The client address is 3fff:fdd2 with every bit inverted: c0 00 02 2d = 192.0.2.45.
            // The port is shown raw.
            Assert.Contains("Flags:<span class='bold fcPink01'>8000 </span> Obfuscated UDP Port:<span class='bold fcPink01'>63bf </span> Client IPv4:<span class='bold fcPink01'>192.0.2.45</span>", ip.IPV4Address);
        }

        [Fact]
        public void UniqueLocalIsTheWholeFc00Range()
        {
            var ip = IPv6Address.Get("fd12:3456:789a:1::1");

            Assert.Equal("Unique Local Address (ULA)", ip.Type1);
            // fd addresses fall under the fc00 type code, so the whole fc00::/7 range is treated
            // as unique local.
            Assert.Equal("fc00", ip.TypeCode);
        }

        [Fact]
        public void MixedNotationReadsTheDottedPart()
        {
            var ip = IPv6Address.Get("::ffff:192.0.2.128");

            Assert.Equal("0000:0000:0000:0000:0000:ffff:c000:0280", ip.LongAddress);
        }

        [Theory]
        [InlineData("1:2:3")]
        [InlineData("1:2:3:4:5:6:7:8:9")]
        public void MalformedAddressIsReported(string address)
        {
            var ip = IPv6Address.Get(address);

            // Too few or too many groups give the error text as Type1 and leave TypeCode null.
            Assert.Equal("Invalid IPV6 address format!", ip.Type1);
            Assert.Null(ip.TypeCode);
        }
    }
}
