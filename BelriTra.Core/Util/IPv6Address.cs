/*
 * Parses an IPv6 address string and stores its expanded and compressed forms together with a
 * classification. Assigning Address drives the work. The text has whitespace removed, a '/' prefix
 * split off and any dotted IPv4 tail converted to hex. It is then expanded to eight groups,
 * compressed again and matched against known address patterns. Depending on the match, multicast
 * scope and usage, an embedded IPv4 from Teredo or 6to4, or a MAC from an EUI-64 interface ID are
 * filled in. Nibble and IsValid are computed from LongAddress on every read, so they need a parsed
 * address first.
 */
using BelriTra.Core.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BelriTra.Core.Util
{
    public class IPv6Address
    {
        /// <summary>
        /// Runs the whole parse through the Address setter.
        /// </summary>
        public static IPv6Address Get(string address)
        {
            return new IPv6Address { Address = address };
        }

        private string _address;
        private string _hexipv6;
        private string _longaddress;
        private string _shortAddress;
        private string _prefix;
        private string[] _octet;
        private string _typecode;
        private string _type1;
        private string _type2;
        private string _MAC;
        private string _multicastscopeid;
        private string _multicastusage;
        private bool _iseui64;
        private string _ipv4address;
        private string _notes;

        public string Address
        {
            get
            {
                return _address;
            }
            // Parsing runs on every assignment. A null value only replaces _address and leaves
            // every derived property as it was.
            set
            {
                _address = value;
                if (value != null)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    // Yields keys hex, ipv4 and prefix. The hex part may still contain '::', or a
                    // dotted tail that could not be converted.
                    dic = GetValidAddressDictionary(value);
                    this.LongAddress = GetLongAddress(dic["hex"]);
                    this.ShortAddress = GetShortAddress(this.LongAddress);
                    // Octet is lower-cased, but LongAddress keeps the case of the input.
                    this.Octet = this.LongAddress.ToLower().Split(':');
                    // Requiring eight groups and no '.' rejects both a wrong group count and a
                    // dotted IPv4 tail that stayed unconverted.
                    if (this.Octet.Count() == 8 && !this.LongAddress.Contains("."))
                    {
                        // Prefix must be set before GetAddressType runs, because its
                        // default-route, loopback and documentation tests read this.Prefix.
                        this.Prefix = dic["prefix"];
                        this.IPV4Address = dic["ipv4"];
                        Dictionary<string, string> type = new Dictionary<string, string>();
                        // Inside GetAddressType later matches overwrite earlier ones, so the code
                        // returned is the last pattern that fit.
                        type = GetAddressType(this.LongAddress, this.Prefix, this.Octet, this.Nibble);

                        if (type != null)
                        {
                            this.TypeCode = type["code"];
                            this.Notes = type["note"];
                            this.Type1 = type["type"];
                            if (this.TypeCode == "ff")
                            {
                                Dictionary<string, string> dicmul = new Dictionary<string, string>();
                                dicmul = GetMulticastDictionary(this.LongAddress);
                                this.MulticastScopeId = dicmul["scope"];
                                this.MulticastUsage = dicmul["usage"];
                            }
                            // Only the Teredo and 6to4 branches put an ipv4 key in the result,
                            // which is why the lookup is limited to those two codes. For Teredo
                            // the value is HTML markup, not a bare address.
                            if (this.TypeCode == "2001" || this.TypeCode == "2002")
                            {
                                this.IPV4Address = type["ipv4"];
                            }

                            //  EUI-64 calc
                            if (this.LongAddress.Substring(27, 5) == "ff:fe")
                            {
                                this.IsEUI64 = true;
                                this.Type2 = "EUI-64 address";
                                // The first MAC byte is the first byte of the fifth group with the
                                // bit of value 2 flipped.
                                string mac1 = (Convert.ToInt32(this.Octet[4].Substring(0, 2), 16) ^ 2).ToString("x2");
                                // The remaining bytes skip nibbles 22 to 25, which hold the ff fe.
                                // Example: fe80::211:22ff:fe33:4455 expands to
                                // fe80:0000:0000:0000:0211:22ff:fe33:4455. Then 0x02 ^ 2 = 00,
                                // giving 00-11-22-33-44-55.
                                string mac = String.Format("{0}-{1}{2}-{3}{4}-{5}{6}-{7}{8}-{9}{10}", mac1, this.Nibble[18], this.Nibble[19], this.Nibble[20],
                                    this.Nibble[21], this.Nibble[26], this.Nibble[27], this.Nibble[28], this.Nibble[29], this.Nibble[30], this.Nibble[31]);
                                this.MAC = mac;
                            }
                        }
                    }
                    else
                        this.Type1 = "Invalid IPV6 address format!";
                }
            }
        }

        /// <summary>
        /// The Address setter does not fill this; it holds only what a caller assigns.
        /// </summary>
        public string ValidHexAddress
        {
            get { return _hexipv6; }
            set { _hexipv6 = value; }
        }
        public string LongAddress
        {
            get { return _longaddress; }
            set { _longaddress = value; }
        }
        public string ShortAddress
        {
            get { return _shortAddress; }
            set { _shortAddress = value; }
        }
        public string Prefix
        {
            //  '/64'  to be used with Hex address
            get { return _prefix; }
            set { _prefix = value; }
        }
        /// <summary>
        /// Rebuilt from LongAddress on every read as lower-case hex digits, where indexes 4k to
        /// 4k+3 are group k. Reading it throws if LongAddress was never set.
        /// </summary>
        public char[] Nibble
        {
            get
            {
                return this.LongAddress.Replace(":", "").ToLower().ToCharArray();
            }
        }
        public string[] Octet
        {
            get { return _octet; }
            set { _octet = value; }
        }
        /// <summary>
        /// Prefix defaults to "64" when the input has no '/', so a parsed address without one
        /// normally reads back ending in /64.
        /// </summary>
        public string FullShortAddress
        {

            get
            {
                if (!string.IsNullOrEmpty(this.Prefix))
                {
                    return this.ShortAddress + "/" + this.Prefix;
                }
                else
                    return this.ShortAddress;
            }
        }
        public string TypeCode
        {
            get
            {
                return _typecode;
            }
            set
            {
                _typecode = value;
            }
        }
        public string Type1
        {
            get { return _type1; }
            set { _type1 = value; }
        }
        public string Type2
        {
            get { return _type2; }
            set { _type2 = value; }
        }
        public string MAC
        {
            get { return _MAC; }
            set { _MAC = value; }
        }
        public string MulticastScopeId
        {
            get { return _multicastscopeid; }
            set { _multicastscopeid = value; }
        }
        public string MulticastUsage
        {
            get { return _multicastusage; }
            set { _multicastusage = value; }
        }
        public bool IsEUI64
        {
            get { return _iseui64; }
            set { _iseui64 = value; }
        }
        /// <summary>
        /// True only when the first digit is 2 or 3, or the address starts with ff, fc or fe. It
        /// reads Nibble, so Address must have been parsed first.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (this.Nibble[0] == '2' || this.Nibble[0] == '3')
                {
                    return true;
                }
                else if (this.Nibble[0] == 'f' && this.Nibble[1] == 'f')
                {
                    return true;
                }
                else if (this.Nibble[0] == 'f' && this.Nibble[1] == 'c')
                {
                    return true;
                }
                else if (this.Nibble[0] == 'f' && this.Nibble[1] == 'e')
                {
                    return true;
                }
                else
                    return false;
            }
        }
        public string IPV4Address
        {
            get { return _ipv4address; }
            set { _ipv4address = value; }
        }
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        /// <summary>
        /// Returns IPv6 address in a full uncompressed
        /// hextadecimal format
        /// </summary>
        private string GetLongAddress(string ValidHexAddress)
        {
            // Splitting on ':' turns '::' into an empty token, and the first such token is
            // replaced by enough zero groups to reach eight. Example: 2001:db8::1 splits into four
            // tokens, so 8 - 4 + 1 = 5 zero groups are inserted. A leading or trailing '::'
            // produces a second empty token, which takes the padding path and supplies the missing
            // group.
            StringBuilder strBld = new StringBuilder();
            string strHex = ValidHexAddress;
            string[] arraystr = strHex.Split(':');
            int arrCnt = arraystr.Count();
            string str = string.Empty;
            bool isEmptyTokenFound = true;
            foreach (string s in arraystr)
            {
                if (string.IsNullOrEmpty(s) && isEmptyTokenFound)
                {
                    for (int i = 0; i < (8 - arrCnt) + 1; i++)
                    {
                        str += "0000:";
                    }
                    strBld.Append(str);
                    isEmptyTokenFound = false;
                }
                else
                {
                    // Every other group is passed to DataCalc.PadCharsToString with width 4 and
                    // fill '0'.
                    strBld.Append(DataCalc.PadCharsToString(s, 4, '0', true) + ":");
                }
            }
            // Removes the colon appended after the last group.
            strBld.Replace(":", "", strBld.Length - 1, 1);
            return strBld.ToString();
        }
        /// <summary>
        /// Returns IPv6 address in a compressed notation
        /// </summary>
        private string GetShortAddress(string IPv6LongAddress)
        {
            if (string.IsNullOrEmpty(IPv6LongAddress)) return null;
            StringBuilder strBld = new StringBuilder();
            // The added colon makes every group, including the last, end in ':' so the zero-run
            // patterns also match at the end.
            string str = IPv6LongAddress + ":";
            string[] octet = IPv6LongAddress.Split(':');
            int codSetCount = octet.Where(p => p == "0000").Count();
            string pat = string.Empty;
            bool compressed = false;

            // All eight groups zero compresses straight to "::".
            if (codSetCount == 8) return "::";

            // Tries runs of seven down to four zero groups. Among eight groups a run of four or
            // more can occur only once, so each Replace collapses a single run.
            for (int i = 7; i > 3; i--)
            {
                pat = DataCalc.RepeatPattern("0000:", i);
                if (str.Contains(pat))
                {
                    str = str.Replace(pat, ":");
                    compressed = true;
                }
            }

            // Without a long run, the first run of three, or failing that the first run of two, is
            // collapsed, and a lone zero group is left. Example:
            // 2001:0000:0000:0001:0000:0000:0000:0001 has its first three-run near the end, so
            // that run becomes "::" rather than the earlier pair.
            if (!compressed && str.Contains("0000:0000:0000:"))
            {
                Regex r1 = new Regex("0000:0000:0000:");
                str = r1.Replace(str, ":", 1);
            }
            else if (!compressed && str.Contains("0000:0000:"))
            {
                Regex r1 = new Regex("0000:0000:");
                str = r1.Replace(str, ":", 1);
            }

            string ShortAddress = str.Substring(0, str.Length - 1);
            octet = ShortAddress.Split(':');
            // Each group, including empty ones left by the collapse, is passed to
            // DataCalc.RemoveCharsFromString with '0'.
            foreach (string hxt in octet)
            {
                strBld.Append(DataCalc.RemoveCharsFromString(hxt, '0'));
                strBld.Append(":");
            }
            str = strBld.ToString().Substring(0, strBld.Length - 1);
            if (str.Substring(0, 2) == "0:") str = str.Substring(1, str.Length - 1);
            // A run collapsed at the very start or end leaves a single colon there, so a second
            // one is added to form '::'. Example: seven zero groups followed by 0001 reduce to
            // ":0001" before this step.
            if (str.StartsWith(":") && !str.StartsWith("::")) str = ":" + str;
            if (str.EndsWith(":") && !str.EndsWith("::")) str = str + ":";
            return str;
        }
        private Dictionary<string, string> GetValidAddressDictionary(string IPv6Address)
        {
            // The prefix defaults to "64", and ipv4 stays empty unless the input contains a '.'.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string prefix = "64";
            string ipv4 = string.Empty;

            if (string.IsNullOrEmpty(IPv6Address))
            {
                dic["hex"] = string.Empty;
                dic["ipv4"] = string.Empty;
                dic["prefix"] = string.Empty;
            }
            //  1.1 Whitespace processing
            string iring = Regex.Replace(IPv6Address, @"\s+", "");
            // Removes whitespace anywhere in the text, not only at the ends.
            string hexIp = iring;
            //  2.1 Address and network prefix processing
            if (IPv6Address.Contains("/"))
            {
                // Only the text between the first and second '/' becomes the prefix, and it is not
                // checked to be numeric.
                hexIp = iring.Split('/')[0];
                prefix = iring.Split('/')[1];
            }
            //  mixed hexadecimal and dotted decimal notation string processing
            if (IPv6Address.Contains("."))
            {
                ipv4 = hexIp.Substring(hexIp.LastIndexOf(":") + 1, hexIp.Length - (hexIp.LastIndexOf(":") + 1));
                // If the conversion returns null the dotted text stays in place, and the Address
                // setter then reports an invalid format.
                hexIp = hexIp.Substring(0, hexIp.LastIndexOf(":") + 1) + (IPv4ToIPv6Format(ipv4) ?? ipv4);
            }
            dic["hex"] = hexIp;
            dic["ipv4"] = ipv4;
            dic["prefix"] = prefix;
            return dic;
        }
        private Dictionary<string, string> GetMulticastDictionary(string LongIPv6Address)
        {
            // Returns null for an empty address. It returns an empty dictionary when the text does
            // not start with lower-case "ff", and otherwise sets both the scope and usage keys.
            Dictionary<string, string> dicm = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(LongIPv6Address))
            {
                if (LongIPv6Address.Substring(0, 2) == "ff")
                {
                    // Index 3 is the fourth digit of the first group, so "ff02" gives scope 2.
                    switch (LongIPv6Address.Substring(3, 1))
                    {
                        case "0":
                            dicm["scope"] = "0 = Reserved";
                            break;
                        case "1":
                            dicm["scope"] = "1 = Interface-local";
                            break;
                        case "2":
                            dicm["scope"] = "2 = Link-local";
                            break;
                        case "4":
                            dicm["scope"] = "4 = Admin-local";
                            break;
                        case "5":
                            dicm["scope"] = "5 =Site-local";
                            break;
                        case "8":
                            dicm["scope"] = "8 = Organizational-local";
                            break;
                        case "e":
                            dicm["scope"] = "e = Global-local";
                            break;
                        case "f":
                            dicm["scope"] = "f = Reserved";
                            break;
                        default:
                            dicm["scope"] = "Undefined or not recognized";
                            break;
                    }
                    // Compares the whole long form literally, so only these exact eight-group
                    // strings get a named usage and every other address gets the fallback text.
                    switch (LongIPv6Address)
                    {
                        case "ff01:0000:0000:0000:0000:0000:0000:0001":
                            dicm["usage"] = " Interface Local Scope all nodes multicast address";
                            break;
                        case "ff01:0000:0000:0000:0000:0000:0000:0002":
                            dicm["usage"] = " Interface Local Scope all routers multicast address";
                            break;
                        case "ff02:0000:0000:0000:0000:0000:0000:0001":
                            dicm["usage"] = " Link-local scope all-nodes multicast address";
                            break;
                        case "ff02:0000:0000:0000:0000:0000:0000:0002":
                            dicm["usage"] = " Link-local scope all-routers multicast address";
                            break;
                        case "ff02:0000:0000:0000:0000:0000:0000:0005":
                            dicm["usage"] = " OSPF (IGP)";
                            break;
                        case "ff02:0000:0000:0000:0000:0000:0000:0006":
                            dicm["usage"] = " OSPF (IGP) Designated Router Advertisement";
                            break;
                        case "ff02:0000:0000:0000:0000:0000:0000:0009":
                            dicm["usage"] = " RIP Router Advertisement";
                            break;
                        case "ff05:0000:0000:0000:0000:0000:0000:0002":
                            dicm["usage"] = " Site-local scope all-routers multicast advertisement";
                            break;
                        case "ff05:0000:0000:0000:0000:0000:0001:0003":
                            dicm["usage"] = " All DHCP Server Administration multicast";
                            break;
                        case "ff05:0000:0000:0000:0000:0000:0001:0004":
                            dicm["usage"] = " All DHCP Server Relay Advertisement";
                            break;
                        default:
                            dicm["usage"] = "Undefined or not recognized";
                            break;
                    }
                }
                return dicm;
            }
            else
                return null;
        }
        /// <summary>
        /// Returns the code of the first test that matches, in order. Unlike GetAddressType, later
        /// tests cannot override earlier ones, and there are no ULA, Teredo, 6to4 or documentation
        /// cases.
        /// </summary>
        private string GetTypeCode(string[] Octet, char[] Nibble)
        {
            // The two high-order bits of the address
            if (Nibble[0] == '2' || Nibble[0] == '3') // first 3 bits of the global Unicast
            {
                return "02";
            }
            // Feature: FF,  1111 1111
            else if (Nibble[0] == 'f' && Nibble[1] == 'f')
            {
                return "ff";
            }
            //  Link local address
            else if (Octet[0] == "fe80")
            {
                return "fe80";
            }
            //  Site Local address
            else if (Octet[0] == "fec0")
            {
                return "fec0";
            }
            //  Default route
            else if (LongAddress == "0000:0000:0000:0000:0000:0000:0000:0000" && this.Prefix == "0")
                return "00";
            // Loopback address
            else if (LongAddress == "0000:0000:0000:0000:0000:0000:0000:0000" && this.Prefix == "128")
                return "128";
            else
                return "01";
        }
        private string GetNotes(string TypeCode)
        {
            // Maps a type code, lower-cased, to explanatory text. A null or empty code gives null,
            // and any code not listed gives an empty string.
            if (string.IsNullOrEmpty(TypeCode)) return null;
            string s = TypeCode.ToLower();

            // Global Unicast
            if (s == "02")
            {
                return "Global unicast address starts with either 2 or 3. First 3 bits of 128 bit IPv6 address defines the global unicast in binary,\r\n" +
                "                followed by 45 bit Global Routing Prefix, followed by 16 bits Subnet ID (max 65536 subnets), for lowed by 64 bits Interface ID";
            }
            else if (s == "ff")
            {
                return "Multicast address start with ff followed by '0' and a scope value.";
            }
            else if (s == "ef80")
            {
                return "Link-local address is the default Microsoft address for noes that have not been assigned  an IP address.\r\n" +
                 "                These are not routed by routers. This is required for neighbor discover process.";
            }
            else if (s == "efc0")
            {
                return "Depracated in  September 2004 as explained by RFC 3879. This is now a reserved address";
            }
            else
                return String.Empty;
        }
        private Dictionary<string, string> GetAddressType(string LongIPv6Address, string Prefix, string[] Octet, char[] Nibble)
        {
            // Every test below runs, and each match overwrites code, type and note, so the last
            // matching test wins. Example: 2002:... first matches the 2-or-3 test as global
            // unicast, then the 6to4 test replaces that with code 2002.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["code"] = "01";
            dic["type"] = "";
            dic["note"] = "";
            // Returns null only for an empty long form, in which case the defaults above are
            // discarded.
            if (string.IsNullOrEmpty(LongIPv6Address)) return null;

            // Global Unicast
            if (Nibble[0] == '2' || Nibble[0] == '3')
            {
                dic["code"] = "02";
                dic["type"] = "Unicast Address";
                dic["note"] = "Global unicast address starts with either 2 or 3. First 3 bits of 128 bit IPv6 address defines the global unicast in binary,\r\n" +
                "                followed by 45 bit Global Routing Prefix, followed by 16 bits Subnet ID (max 65536 subnets), for lowed by 64 bits Interface ID";
            }
            // Feature: FF,  1111 1111
            if (Nibble[0] == 'f' && Nibble[1] == 'f')
            {
                dic["code"] = "ff";
                dic["type"] = "Multicast Address";
                dic["note"] = "Multicast address start with ff followed by '0' and a scope value.";
            }
            //  Link local address
            if (Octet[0] == "fe80")
            {
                dic["code"] = "fe80";
                dic["type"] = "Link Local address";
                dic["note"] = "Link-local address is the default Microsoft address for noes that have not been assigned  an IP address.\r\n" +
                 "                These are not routed by routers. This is required for neighbor discover process.";
            }
            //  Link local address
            if (Octet[0] == "fe80" && Prefix == "10")
            {
                dic["code"] = "fe80";
                dic["type"] = "Link Local address";
                dic["note"] = "Addresses in the link-local prefix are only valid and unique on a single link. Within this prefix only one subnet is allocated (54 zero bits), yielding an effective format of fe80::/64. The least significant 64 bits are usually chosen as the interface hardware address constructed in modified EUI-64 format. A link-local address is required on every IPv6-enabled interface—in other words, applications may rely on the existence of a link-local address even when there is no IPv6 routing. These addresses are comparable to the auto-configuration addresses 169.254.0.0/16 of IPv4.";
            }
            //  Site Local address
            if (Octet[0] == "fec0")
            {
                dic["code"] = "fec0";
                dic["type"] = "Site Local address";
                dic["note"] = "Depracated in  September 2004 as explained by RFC 3879. This is now a reserved address";
            }
            //  Default route
            if (LongIPv6Address == "0000:0000:0000:0000:0000:0000:0000:0000" && this.Prefix == "0")
            {
                dic["code"] = "00";
                dic["type"] = "Default Route";
                dic["note"] = "The default unicast route address which correspond to IPv4 0.0.0.0";
            }
            // Loopback address
            if (LongIPv6Address == "0000:0000:0000:0000:0000:0000:0000:0001" && this.Prefix == "128")
            {
                dic["code"] = "128";
                dic["type"] = "Loopback address";
                dic["note"] = "The loopback address is a unicast localhost address. If an application in a host sends packets to this address, the IPv6 stack will loop these packets back on the same virtual interface (corresponding to 127.0.0.1 in IPv4";
            }
            // Unique Local address
            if (Nibble[0] == 'f' && (Nibble[1] == 'c' || Nibble[1] == 'd'))
            {
                dic["code"] = "fc00";
                dic["type"] = "Unique Local Address (ULA)";
                dic["note"] = "Unique local addresses (ULAs) are intended for local communication. They are routable only within a set of cooperating sites (analogous to the private address ranges 10/8, 172.16/12, and 192.168/16 of IPv4).[20] The addresses include a 40-bit pseudorandom number in the routing prefix intended to minimize the risk of conflicts if sites merge or packets are misrouted into the Internet";
            }
            // Teredo Tunneling address
            if (LongIPv6Address.Substring(0, 9) == "2001:0000")
            {
                dic["code"] = "2001";
                dic["type"] = "Terodo Tunneling address";
                dic["note"] = "In computer networking, Teredo is a transition technology that gives full IPv6 connectivity for IPv6-capable hosts which are on the IPv4 Internet but which have no direct native connection to an IPv6 network. Compared to other similar protocols its distinguishing feature is that it is able to perform its function even from behind network address translation (NAT) devices such as home routers";
                // Within the 32 hex digits, digits 8 to 15 (groups 2-3) hold the server IPv4, and
                // digits 24 to 31 (groups 6-7) hold the client IPv4 stored bit-inverted. Example:
                // 2001:0000:4136:e378:8000:63bf:3fff:fdd2 gives server hex 4136e378 and client hex
                // ~3ffffdd2 = c000022d.
                string l = LongAddress.Replace(":", "");
                string iv4 = l.Substring(8, 4) + l.Substring(12, 4);
                string civ4 = l.Substring(24, 4) + l.Substring(28, 4);
                // Flags come from group 4 and the port from group 5 of the long form, both shown
                // as stored without inversion. The result is span markup meant for display, not a
                // plain address.
                dic["ipv4"] = "Prefix:<span class='bold fcPink01'>2001:0000 </span>" + "Teredo Server IPv4:<span class='bold fcPink01 '>" + DataCalc.HexToIP(iv4) + " </span> Flags:" +
                "<span class='bold fcPink01'>" + LongIPv6Address.Substring(20, 4) + " </span> Obfuscated UDP Port:<span class='bold fcPink01'>" + LongIPv6Address.Substring(25, 4) + " </span> Client IPv4:<span class='bold fcPink01'>" + DataCalc.HexToIP((~Convert.ToUInt32(civ4, 16)).ToString("x8")) + "</span>";

            }
            // 6to4
            if (LongIPv6Address.Substring(0, 4) == "2002")
            {
                dic["code"] = "2002";
                dic["type"] = "6to4 Address";
                dic["note"] = "This prefix is used for 6to4 addressing";
                // Groups 1 and 2 carry the embedded IPv4: 2002:c000:0204::1 gives hex c0000204.
                string iv4 = LongIPv6Address.Substring(5, 4) + LongIPv6Address.Substring(10, 4);
                var IPv4 = DataCalc.HexToIP(iv4);
                dic["ipv4"] = IPv4;
            }
            // IPv4 to IPv6 translation
            if (LongIPv6Address.Substring(0, 14) == "0064:ff9b:0000")
            {
                dic["code"] = "0064";
                dic["type"] = "IPv4 to IPv6 Translation";
                dic["note"] = "This prefix is well-known prefix used for automatic IPv4/Ipv6 translation";

            }
            // Prefix for Documentation	"2001:0db8" + "/32"	
            if (LongIPv6Address.Substring(0, 9) == "2001:0db8" && this.Prefix == "32")
            {
                // Needs both the 2001:0db8 start and a prefix of "32". With any other prefix the
                // earlier global-unicast result stands.
                dic["code"] = "db8";
                dic["type"] = "Prefix for Documentation";
                dic["note"] = "The addresses should be used anywhere an example IPv6 address is given or model networking scenarios are described (corresponding to 192.0.2.0/24, 198.51.100.0/24, and 203.0.113.0/24 in IPv4.)";

            }
            return dic;
        }
        private string IPv4ToIPv6Format(string IPv4Dotted)
        {
            // Produces two hex groups when DataCalc.IPv4ToHex returns exactly eight digits, e.g.
            // c0000201 becomes c000:0201. Empty input, any exception or any other length gives
            // null.
            string str = string.Empty;
            if (string.IsNullOrEmpty(IPv4Dotted)) return null;
            try
            {
                str = DataCalc.IPv4ToHex(IPv4Dotted);
                if (str.Length == 8)
                {
                    return str.Substring(0, 4) + ":" + str.Substring(4, 4);
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
    }
}
