namespace ForumsBrowser
{
    using System.Windows.Controls;

    /// <summary>
    /// A text block that shows a date.
    /// </summary>
    public class DateBlock : TextBlock
    {
    }
}
