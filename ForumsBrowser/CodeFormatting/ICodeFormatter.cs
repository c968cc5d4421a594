namespace ForumsBrowser.CodeFormatting
{
    /// <summary>
    /// Implementations are picked per format string by CodeFormatterFactory.GetFormatter.
    /// </summary>
    public interface ICodeFormatter
    {
        #region Public Methods

        /// <summary>
        /// Formats the specified input.
        /// </summary>
        /// <param name="input">The input.</param>
        string Format(string input);

        #endregion
    }
}
