/*
 * Tests the template-variable helpers in BelriTra.Core.Inet. They find [( )] and [{ }]
 * placeholders in text, read a placeholder's name, apply its format to an input value, and turn
 * template placeholders into KeyDataModel rows whose properties render the substituted value. Each
 * test builds its input inline and checks only returned values, so the tests share no state.
 */
using System.Collections.Generic;
using System.Linq;
using BelriTra.Core.Inet;
using Xunit;

namespace BelriTra.Tests.Core
{
    public class KeyTests
    {
        [Fact]
        public void KeyParserFindsEitherKindOfVariableSortedAndDistinct()
        {
            // The text holds two [( )] placeholders, one of them twice, and one [{ }] placeholder.
            // The quoted format after the colon may itself contain parentheses.
            string text = "int [(port:\"(+1)\")] ip [{host}] [(name)] again [(name)]";

            // Passing false selects the [( )] kind: the repeated [(name)] comes back once, and the
            // results are sorted, so "[(name)]" precedes "[(port...". Passing true selects [{ }],
            // and a null receiver yields null rather than an empty list.
            Assert.Equal(new[] { "[(name)]", "[(port:\"(+1)\")]" }, text.KeyParser(false));
            Assert.Equal(new[] { "[{host}]" }, text.KeyParser(true));
            Assert.Null(((object)null).KeyParser(true));
        }

        [Theory]
        [InlineData("[( port :\"(+1)\")]", "port")]
        [InlineData("[(hostname)]", "hostname")]
        public void KeyVariableIsTheName(string key, string name)
        {
            // The name is the text between the opening brackets and the colon, trimmed of spaces,
            // or the whole inner text when there is no format.
            Assert.Equal(name, key.GetKeyVariable());
        }

        [Theory]
        [InlineData("[(port:\"(+1)\")]", "10", "11")]
        [InlineData("[(gateway:\"(-1)\")]", "10.1.1.5", "10.1.1.4")]
        [InlineData("[(hostname)]", "core-r1", "core-r1")]
        [InlineData("[(route:\"ip route {0} {1:u}\")]", "10.0.0.0,null0", "ip route 10.0.0.0 NULL0")]
        public void KeyEvaluatorAppliesTheFormat(string key, string value, string expected)
        {
            Assert.Equal(expected, key.KeyEvaluator(value));
        }

        [Fact]
        public void TemplateVariablesBecomeKeyData()
        {
            string template = "a [{ Port Number:\"(+1)\"}] b [{var 2:\"12345\"}] c [{Port Number}]";

            // Passing false keeps all three placeholders, including the repeated Port Number.
            // Passing true keeps one per name, giving two.
            List<KeyDataModel> all = template.KeyParserToJSONString().ConvertKeyValueToKeyData(false);
            List<KeyDataModel> unique = template.KeyParserToJSONString().ConvertKeyValueToKeyData(true);

            Assert.Equal(3, all.Count);
            Assert.Equal(new[] { "Port Number", "var 2" }, unique.Select(p => p.UniqueKey));
            // CalculatedUserKeyValue is a one-pair JSON object of the trimmed name and its format.
            // The space after "[{" does not survive into the name.
            Assert.Equal("{\"Port Number\":\"(+1)\"}", all.First(p => p.UserKeyValue.Contains("+1")).CalculatedUserKeyValue);
            // Key keeps the placeholder exactly as written, and placeholders that touch are still
            // found separately.
            Assert.Equal(new[] { "[{Host}]", "[{Mask}]" }, "[{Host}][{Mask}] end".KeyParserToJSONString().Select(p => p.Key));
            // A bare name and value are both quoted, so id:7 becomes {"id":"7"}.
            Assert.Equal("{\"id\":\"7\"}", "[{id:7}]".JSONizeKeyVal());
        }

        [Fact]
        public void KeyDataComputedValues()
        {
            var offset = new KeyDataModel { CalculatedUserKeyValue = "{\"Port\":\"(+2)\"}", InputValue = "8080" };
            var literal = new KeyDataModel { CalculatedUserKeyValue = "{\"var 2\":\"12345\"}" };
            var lines = new KeyDataModel { CalculatedUserKeyValue = "{\"Users\":\"user {0:l} role {1:c}\n\"}", InputValue = "ANN,admin\nBob,GUEST" };

            // 8080 plus 2 gives 8082, wrapped in the bold blue span used for computed values.
            Assert.Equal("<span style=\"font-weight:bold;color:Blue\">8082</span>", offset.CalculatedValue);
            Assert.False(offset.IsTextArea);
            // A format with no parentheses or braces acts as a literal: UserValue and InputValue
            // both report it although no input was set.
            Assert.Equal("12345", literal.UserValue);
            Assert.Equal("12345", literal.InputValue);
            // A format ending in a newline marks a multi-line field. Each input line is split at
            // commas, :l lowercases and :c capitalises, so "ANN,admin" becomes "user ann role
            // Admin".
            Assert.True(lines.IsTextArea);
            Assert.Equal("<span style=\"font-weight:bold;color:Blue\">user ann role Admin\nuser bob role Guest\n</span>", lines.CalculatedValue);
            lines.InputValue = "Cy,";
            // An empty second field leaves its slot empty instead of failing.
            Assert.Equal("<span style=\"font-weight:bold;color:Blue\">user cy role \n</span>", lines.CalculatedValue);
            // An empty format passes the input through HTML-encoded.
            Assert.Equal("<span style=\"font-weight:bold;color:Blue\">to &lt;core-2&gt;</span>",
                new KeyDataModel { CalculatedUserKeyValue = "{\"Description\":\"\"}", InputValue = "to <core-2>" }.CalculatedValue);
        }

        [Fact]
        public void KeyDataWithoutInputHasNoValue()
        {
            var offset = new KeyDataModel { CalculatedUserKeyValue = "{\"Port\":\"(+2)\"}" };

            // Without input the result is an empty string with no span, and a non-literal format
            // leaves InputValue null.
            Assert.Equal(string.Empty, offset.CalculatedValue);
            Assert.Null(offset.InputValue);
        }
    }
}
