/*
 * Checks the formatters that CodeFormatterFactory picks by language name. The C# one colours
 * comments, strings and keywords and keeps line breaks; another language only has its line breaks
 * turned into <br/>.
 */
using ForumsBrowser.CodeFormatting;
using Xunit;

namespace ForumsBrowser.Tests
{
    public class CodeFormattingTests
    {
        [Fact]
        public void CSharpCodeIsColouredAndKeepsItsLineBreaks()
        {
            var formatter = CodeFormatterFactory.GetFormatter("\"x-c#\"");

            // The // inside the string, and the non-keywords interval and Read, show that only
            // whole tokens of the listed kinds are coloured.
            var html = formatter.Format("// read it\nint interval = Read(\"a // b\", 'x'); /* done */");

            Assert.Equal(
                "<span style=\"color:Green\">// read it</span><br/>"
                + "<span style=\"color:Blue\">int</span> interval = Read(<span style=\"color:Maroon\">\"a // b\"</span>, <span style=\"color:Maroon\">'x'</span>); "
                + "<span style=\"color:Green\">/* done */</span>",
                html);
        }

        [Fact]
        public void OtherCodeOnlyKeepsItsLineBreaks()
        {
            var formatter = CodeFormatterFactory.GetFormatter("\"x-vbnet\"");

            Assert.Equal("Dim i As Integer<br/>End", formatter.Format("Dim i As Integer\nEnd"));
        }
    }
}
