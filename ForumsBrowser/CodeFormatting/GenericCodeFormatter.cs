/*
 * Turns each newline into an HTML <br/> tag and leaves carriage returns in place.
 */
namespace ForumsBrowser.CodeFormatting
{
    public class GenericCodeFormatter : ICodeFormatter
    {
        public string Format(string input)
        {
            return input.Replace("\n", "<br/>");
        }
    }
}
