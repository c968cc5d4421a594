/*
 * Turns C# source that is already HTML text into coloured HTML. One regex pass wraps each comment,
 * string or keyword in a span, then newlines become <br/>.
 */
namespace ForumsBrowser.CodeFormatting
{
    using System.Text.RegularExpressions;

    public class CSharpCodeFormatter : ICodeFormatter
    {
        #region Constants and Fields

        private static readonly Regex Tokens = new Regex(
            @"(?<comment>//[^\n]*|/\*.*?\*/)" +
            @"|(?<string>@?""(?:\\.|[^""\\\n])*""|&quot;.*?&quot;|'(?:\\.|[^'\\\n])')" +
            @"|(?<keyword>\b(?:abstract|as|base|bool|break|byte|case|catch|char|checked|class|const|continue|decimal|default|delegate|do|double|else|enum|event|explicit|extern|false|finally|fixed|float|for|foreach|get|goto|if|implicit|in|int|interface|internal|is|lock|long|namespace|new|null|object|operator|out|override|params|private|protected|public|readonly|ref|return|sbyte|sealed|set|short|sizeof|stackalloc|static|string|struct|switch|this|throw|true|try|typeof|uint|ulong|unchecked|unsafe|ushort|using|value|var|virtual|void|volatile|while|yield)\b)",
            RegexOptions.Singleline);

        #endregion

        #region Public Methods

        /// <summary>
        /// Colours the C# keywords, comments and strings of the input, and keeps its line breaks as &lt;br/&gt;.
        /// </summary>
        /// <param name="input">The C# code, as HTML text.</param>
        public string Format(string input)
        {
            // The colour comes from the named group that matched: Green for comments, Maroon for
            // strings, Blue for anything else, which is a keyword.
            var coloured = Tokens.Replace(
                input,
                m => "<span style=\"color:" + (m.Groups["comment"].Success ? "Green" : m.Groups["string"].Success ? "Maroon" : "Blue") + "\">" + m.Value + "</span>");

            // This step must come last, because the comment and string patterns stop at \n.
            // Replacing first would let a // comment swallow the rest of the input.
            return coloured.Replace("\n", "<br/>");
        }

        #endregion
    }
}
