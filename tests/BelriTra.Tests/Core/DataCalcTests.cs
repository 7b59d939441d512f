/*
 * Pins DataCalc's string helpers to worked examples: padding, repeating, zero stripping, hex and
 * dotted addresses, base-64 digits, month names and tag stripping.
 */
using BelriTra.Core.Extensions;
using BelriTra.Core.Util;
using Xunit;

namespace BelriTra.Tests.Core
{
    public class DataCalcTests
    {
        [Fact]
        public void Padding()
        {
            Assert.Equal("00ab", DataCalc.PadCharsToString("ab", 4, '0', true));
            Assert.Equal("ab00", DataCalc.PadCharsToString("ab", 4, '0', false));
            // A source longer than the length comes back whole, not cut.
            Assert.Equal("abcde", DataCalc.PadCharsToString("abcde", 4, '0', true));
            // The trailing separator stays, because the pattern is simply repeated three times.
            Assert.Equal("0000:0000:0000:", DataCalc.RepeatPattern("0000:", 3));
        }

        [Theory]
        [InlineData("0db8", "db8")]
        [InlineData("0000", "0")]
        [InlineData("", "")]
        public void RemoveLeadingCharsKeepsOne(string source, string expected)
        {
            // Stripping '0' keeps one zero when nothing else would remain; empty input stays
            // empty.
            Assert.Equal(expected, DataCalc.RemoveCharsFromString(source, '0'));
        }

        [Fact]
        public void HexAndDottedAddresses()
        {
            // Each hex pair is one octet: c0 = 192, 00 = 0, 02 = 2, 80 = 128.
            Assert.Equal("192.0.2.128", DataCalc.HexToIP("c0000280"));
            Assert.Equal("c0000280", DataCalc.IPv4ToHex("192.0.2.128"));
            // Each octet is padded to two digits, so 10 becomes 0a and 1 becomes 01.
            Assert.Equal("0a00ff01", DataCalc.IPv4ToHex("10.0.255.1"));
        }

        [Fact]
        public void Base64DigitsOfANumber()
        {
            Assert.Equal("A", DataCalc.Base64Encode(0));
            Assert.Equal("_", DataCalc.Base64Encode(63));
            // 64 = 1 × 64 + 0, giving digit B (1) followed by A (0).
            Assert.Equal("BA", DataCalc.Base64Encode(64));
            // The long extension from Extensions must agree with DataCalc.Base64Encode.
            Assert.Equal("BA", 64L.ToBase64());
        }

        [Theory]
        [InlineData("1", true, "Jan")]
        [InlineData("12", false, "December")]
        [InlineData("13", true, "13")]
        [InlineData("x", true, "x")]
        public void MonthNames(string month, bool isShort, string expected)
        {
            // Numbers outside 1 to 12 and non-numbers come back unchanged.
            Assert.Equal(expected, month.ConvertMonthIntToString(isShort));
        }

        [Fact]
        public void StripHtmlTags()
        {
            // Tags with attributes are removed, and the text between them is kept.
            Assert.Equal("a bold word", DataCalc.StripHtmlTags("a <b class='x'>bold</b> word"));
        }
    }
}
