/*
 * Unit checks for the string helpers in BelriTra.Core.Extensions. They cover slugs, splitting
 * around a word, key-value lookup, delimited lists, HTML colouring of comments, words and quotes,
 * CSS minifying and converting text to HTML. Every case pairs a literal input with its expected
 * output.
 */
using BelriTra.Core.Extensions;
using Xunit;

namespace BelriTra.Tests.Core
{
    public class StringExtensionsTests
    {
        [Fact]
        public void Slug()
        {
            // Runs of spaces and punctuation collapse to one hyphen, ends are trimmed, "#" becomes
            // "sharp", and null gives an empty string.
            Assert.Equal("hello-c-sharp-world", "  Hello   C# World!! ".ToSlug());
            Assert.Equal(string.Empty, ((string)null).ToSlug());
        }

        [Fact]
        public void SplitByAndKeyValues()
        {
            // The part before the word comes back with inner spaces collapsed. Passing true
            // returns the part after it, or empty when the word is absent.
            Assert.Equal("router bgp", "router  bgp and neighbor".SplitBy("and"));
            Assert.Equal("neighbor", "router bgp and neighbor".SplitBy("and", true));
            Assert.Equal(string.Empty, "router bgp".SplitBy("and", true));
            Assert.Equal("3", "error >3".GetKeyVal(">"));
            // The key is matched regardless of case, and a quoted value may contain spaces.
            Assert.Equal("New York", "city=\"New York\" zip=10001".GetKeyVal("=", "CITY"));
            // Entries are trimmed, empty ones are dropped, and with true duplicates are removed.
            Assert.Equal(new[] { "a", "b" }, "a, b,a,".ToListFromDelimited(',', true));
            Assert.Equal(new[] { "a" }, "a".ToListFromDelimited(',', true));
            Assert.Empty(" , ".ToListFromDelimited(',', true));
        }

        [Fact]
        public void Colourizing()
        {
            // A line comment is wrapped up to the line break. A block comment is wrapped, and a
            // CRLF is appended at the end of the text.
            Assert.Equal("int x; <span style=\"c\">// note</span>\r\ny;",
                "int x; // note\r\ny;".ColorizeCommentsWith(new[] { "//" }, "c"));
            Assert.Equal("a <span style=\"c\">/* b */</span> d\r\n",
                "a /* b */ d".ColorizeCommentsWith(new[] { "/*" }, "c"));
            Assert.Equal("<span style=\"s1\">Error</span> in <span style=\"s2\">disk</span>",
                "Error in disk".ColorizeWordsWith(new[] { "error", "disk" }, new[] { "s1", "s2" }));
            // Every occurrence is wrapped regardless of case, keeping the text's own spelling.
            Assert.Equal("<span style=\"s1\">Error</span>, <span style=\"s1\">error</span>, <span style=\"s1\">Error</span>",
                "Error, error, Error".ColorizeWordsWith(new[] { "error" }, new[] { "s1" }));
            Assert.Equal("say <span style=\"blue\" >\"hi\"</span> now", "say \"hi\" now".ToQouteColorizer("blue"));
        }

        [Fact]
        public void MinifyAndHtml()
        {
            // Comments are removed, and a newline with the spaces after it collapses to one space.
            Assert.Equal("body { color: red; } p{}", "body {  /* c */\n color: red; }\n p{}".Minify());
            // CRLF and a lone CR both become <br />, and leading spaces become &nbsp;.
            Assert.Equal("a<br />&nbsp;&nbsp;b<br />", "a\r\n  b\r".ToHtml());
            Assert.Equal("bold text", "<b>bold</b> text".HtmlRemoveTags());
            Assert.True("-12.5".IsNumeric());
            Assert.False("12a".IsNumeric());
        }
    }
}
