/*
 * Service contract for fetching a thread, a forum's posts since an optional time, the available
 * forums and an image, and for adding or removing a chosen forum.
 */
using System;
using System.Drawing;
using ForumsBrowser.DataObjects;

namespace ForumsBrowser.ServiceContracts
{
    public interface IForumsBrowserService
    {
        ThreadData GetThread(string url);

        ForumData GetPosts(string forumName, DateTime? since);

        AvailableForumData GetAvailableForums(bool forceRefresh);

        Image GetImage(string url);

        void AddSelectedForum(string forumShortName);

        void RemoveSelectedForum(string forumShortName);
    }
}
