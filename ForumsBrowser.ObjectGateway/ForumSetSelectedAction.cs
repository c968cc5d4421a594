/*
 * Marks a forum as selected or unselected in the service by name, calling the add or the remove
 * method according to the flag.
 */
namespace ForumsBrowser.ObjectGateway
{
    internal static class ForumSetSelectedAction
    {
        internal static void Execute(string forumName, bool selected)
        {
            if (selected)
                ServiceFactory.Service.AddSelectedForum(forumName);
            else
                ServiceFactory.Service.RemoveSelectedForum(forumName);
        }
    }
}
