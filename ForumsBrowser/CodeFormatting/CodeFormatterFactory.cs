namespace ForumsBrowser.CodeFormatting
{
    using System;

    public static class CodeFormatterFactory 
    {
        #region Public Methods

        /// <summary>
        /// Gets the formatter.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns>The code formatter to use.</returns>
        public static ICodeFormatter GetFormatter(string format)
        {
            // Case-sensitive substring match; any other format gets the generic formatter. Format
            // must not be null.
            if (format.Contains("x-c#"))
            {
                return new CSharpCodeFormatter();
            }

            return new GenericCodeFormatter();
        }

        #endregion
    }
}
