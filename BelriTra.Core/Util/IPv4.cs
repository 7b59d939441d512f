/*
 * IPv4 address and subnet calculator. The static IPv4 class parses a dotted address and a mask
 * (dotted, or a prefix length such as "24") into IPV4SubnetModel, which derives the network, first
 * and last host, broadcast and host count from octets A–D and the mask octets. IPV4SubnetListModel
 * adds a longer subnet mask to size the subnets. GetIPSubnets lists each subnet by stepping the
 * network address by the block size. 32-bit values are held in long, with A as the highest byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelriTra.Core.Util
{
    /// <summary>
    /// Octets and mask octets are each expected to be 0–255. A Mask_Bit of 0 means the prefix
    /// length is counted from the mask octets.
    /// </summary>
    public class IPV4SubnetModel
    {
        public int A { get; set; }
        public int B { get; set; }
        public int C { get; set; }
        public int D { get; set; }
        public int Mask_A { get; set; }
        public int Mask_B { get; set; }
        public int Mask_C { get; set; }
        public int Mask_D { get; set; }
        public int Mask_Bit { get; set; }

        public int Net_A { get { return (A & Mask_A); } }
        public int Net_B { get { return (B & Mask_B); } }
        public int Net_C { get { return (C & Mask_C); } }
        public int Net_D { get { return (D & Mask_D); } }

        public string IPV4Address_Dec
        {
            get
            {
                return A.ToString() + "." + B.ToString() + "." + C.ToString() + "." + D.ToString();
            }
        }
        public long IPV4Dec
        {
            get
            {
                return (A * 16777216L) + (B * 65536L) + (C * 256L) + D;
            }
        }
        public long IPV4Mask_Dec
        {
            get
            {
                return (Mask_A * 16777216L) + (Mask_B * 65536L) + (Mask_C * 256L) + Mask_D;
            }
        }
        public int IPV4Mask_Bits
        {
            get
            {
                if (Mask_Bit > 0 && Mask_Bit < 33)
                {
                    return Mask_Bit;
                }
                else if (Mask_Bit>32)
                {
                    throw new Exception("Subnet bit mask invalid or not supported!");
                }
                else
                {
                    return IPv4.DecIPToBitNo(IPV4Mask_Dec);
                }
            }
        }
        public string IPV4Address_Net
        {
            get
            {
                return Net_A.ToString() + "." + Net_B.ToString() + "." + Net_C.ToString() + "." + Net_D.ToString();
            }
        }
        public long IPV4Dec_Net
        {
            get
            {
                return (Net_A * 16777216L) + (Net_B * 65536L) + (Net_C * 256L) + Net_D;
            }
        }
        public string IPV4Address_Hex
        {
            get
            {
                string ip4hex = IPV4Dec.ToString("X");
                return "::ffff:" + ip4hex.Substring(0, ip4hex.Length - 4) + ":" + ip4hex.Substring(ip4hex.Length - 4, 4);
            }
        }
        public string IPV4Address_First
        {
            get
            {
                return Net_A.ToString() + "." + Net_B.ToString() + "." + Net_C.ToString() + "." + (Net_D+1).ToString();
            }
        }
        public int NumberOfHosts
        {
            get
            {
                // /24 leaves 8 host bits and so gives 254; /31 gives 0.
                int hostInsubnet = 32 - IPV4Mask_Bits;
                return IPv4.GetNoOfHosts(hostInsubnet);
            }
        }
        public string IPV4Address_Last
        {
            get
            {
                long IP4Dec = IPV4Dec_Net + NumberOfHosts;
                return IPv4.DecToIP(IP4Dec);
            }
        }
        public long IPV4Dec_Last
        {
            get
            {
                return IPV4Dec_Net + NumberOfHosts;
            }
        }

        public string IPV4Address_Broadcast
        {
            get
            {
                long IP4Dec = IPV4Dec_Net + NumberOfHosts + 1L;
                return IPv4.DecToIP(IP4Dec);
            }
        }

    }

    /// <summary>
    /// Same address and mask as IPV4SubnetModel, plus Subnet octets and Subnet_Bit for a longer
    /// prefix carved from the network.
    /// </summary>
    public class IPV4SubnetListModel
    {
        public int A { get; set; }
        public int B { get; set; }
        public int C { get; set; }
        public int D { get; set; }
        public int Mask_A { get; set; }
        public int Mask_B { get; set; }
        public int Mask_C { get; set; }
        public int Mask_D { get; set; }
        public int Mask_Bit { get; set; }
        public int Subnet_A { get; set; }
        public int Subnet_B { get; set; }
        public int Subnet_C { get; set; }
        public int Subnet_D { get; set; }
        public int Subnet_Bit { get; set; }

        public int Net_A { get { return (A & Mask_A); } }
        public int Net_B { get { return (B & Mask_B); } }
        public int Net_C { get { return (C & Mask_C); } }
        public int Net_D { get { return (D & Mask_D); } }


        public long IPV4Subnet_Dec
        {
            get
            {
                return (Subnet_A * 16777216L) + (Subnet_B * 65536L) + (Subnet_C * 256L) + Subnet_D;
            }
        }
        public long IPV4Mask_Dec
        {
            get
            {
                return (Mask_A * 16777216L) + (Mask_B * 65536L) + (Mask_C * 256L) + Mask_D;
            }
        }
        public int IPV4Mask_Bits
        {
            get
            {
                if (Mask_Bit > 0 && Mask_Bit < 33)
                {
                    return Mask_Bit;
                }
                else if (Mask_Bit >32)
                {
                    throw new Exception("Subnet bit mask invalid or not supported!");
                }
                else
                {
                    return IPv4.DecIPToBitNo(IPV4Mask_Dec);
                }
            }
        }
        public int IPV4Subnet_Bits
        {
            get
            {
                if (Subnet_Bit > 0 && Subnet_Bit < 33)
                {
                    return Subnet_Bit;
                }
                else if (Subnet_Bit >32)
                {
                    throw new Exception("Subnet bit mask invalid or not supported!");
                }
                else
                {
                    return IPv4.DecIPToBitNo(IPV4Subnet_Dec);
                }
            }
        }
        public int IPV4Subnet_HostSize
        {
            get
            {
                // Passes the difference between the two prefix lengths to GetNoOfHosts: /24 into
                // /26 gives 2 bits, so 4 − 2 = 2.
                return  IPv4.GetNoOfHosts(IPV4Subnet_Bits - IPV4Mask_Bits);
            }
        }
        public string IPV4Address_Net
        {
            get
            {
                return Net_A.ToString() + "." + Net_B.ToString() + "." + Net_C.ToString() + "." + Net_D.ToString();
            }
        }

    }

    public static class IPv4
    {
        /// <summary>
        /// The number of 1 bits of the mask
        /// </summary>
        public static int DecIPToBitNo(long mask)
        {
            return Convert.ToString(mask, 2).Count(p => p == '1');
        }

        /// <summary>
        /// Usable addresses of a network with this many host bits: network and broadcast left out
        /// </summary>
        public static int GetNoOfHosts(int hostBits)
        {
            // The shift is on a long. For example, 8 host bits give 256 − 2 = 254.
            return (int)((1L << hostBits) - 2);
        }

        public static string DecToIP(long ip)
        {
            return string.Join(".", new[] { 24, 16, 8, 0 }.Select(p => ((ip >> p) & 255).ToString()));
        }

        /// <summary>
        /// The network of the address; the mask is dotted or a bit count
        /// </summary>
        public static IPV4SubnetModel GetIPNetwork(string ip, string mask)
        {
            int[] address = Octets(ip);
            int[] maskOctets = Octets(MaskToDotted(mask));
            return new IPV4SubnetModel
            {
                A = address[0], B = address[1], C = address[2], D = address[3],
                Mask_A = maskOctets[0], Mask_B = maskOctets[1], Mask_C = maskOctets[2], Mask_D = maskOctets[3],
                Mask_Bit = mask.Contains(".") ? 0 : Convert.ToInt32(mask)
            };
        }

        /// <summary>
        /// The subnets of the subnet mask inside the network of the address and mask, one model each
        /// </summary>
        public static List<IPV4SubnetModel> GetIPSubnets(string ip, string mask, string subnetMask)
        {
            IPV4SubnetModel network = GetIPNetwork(ip, mask);
            int[] subnet = Octets(MaskToDotted(subnetMask));
            var list = new IPV4SubnetListModel
            {
                A = network.A, B = network.B, C = network.C, D = network.D,
                Mask_A = network.Mask_A, Mask_B = network.Mask_B, Mask_C = network.Mask_C, Mask_D = network.Mask_D,
                Mask_Bit = network.Mask_Bit,
                Subnet_A = subnet[0], Subnet_B = subnet[1], Subnet_C = subnet[2], Subnet_D = subnet[3],
                Subnet_Bit = subnetMask.Contains(".") ? 0 : Convert.ToInt32(subnetMask)
            };
            // Block size of one subnet: /26 gives 64.
            long size = 1L << (32 - list.IPV4Subnet_Bits);
            var subnets = new List<IPV4SubnetModel>();
            // There are 2^(subnet bits − mask bits) subnets, so /24 into /26 gives four, at .0,
            // .64, .128 and .192. Each is built with subnetMask, so its own mask is the subnet
            // mask.
            for (int i = 0; i < (int)(1L << (list.IPV4Subnet_Bits - list.IPV4Mask_Bits)); i++)
            {
                subnets.Add(GetIPNetwork(DecToIP(network.IPV4Dec_Net + i * size), subnetMask));
            }
            return subnets;
        }

        private static string MaskToDotted(string mask)
        {
            if (mask.Contains("."))
                return mask;
            int bits = Convert.ToInt32(mask);
            // Sets the top n bits: 24 shifts 0xFFFFFFFF left by 8 and keeps the low 32 bits,
            // giving 255.255.255.0. A prefix of 0 gives 0.0.0.0.
            return bits > 32 ? "0.0.0.0" : DecToIP((0xFFFFFFFFL << (32 - bits)) & 0xFFFFFFFFL);
        }

        private static int[] Octets(string dotted)
        {
            // Splits on dots and converts each part, with no range check.
            return dotted.Split('.').Select(p => Convert.ToInt32(p)).ToArray();
        }
    }
}
