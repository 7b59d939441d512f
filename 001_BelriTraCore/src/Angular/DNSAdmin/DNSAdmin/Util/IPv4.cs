using System;

namespace BelriTra.Core.Util
{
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
                return IPV4Dec_Net + NumberOfHosts + 2L;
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
}
