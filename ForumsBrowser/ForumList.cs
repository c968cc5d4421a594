namespace ForumsBrowser
{
    using ForumsBrowser.BusinessObjects;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The selected forums.
    /// </summary>
    public class ForumList : ObservableCollection<Forum>
    {
    }
}
