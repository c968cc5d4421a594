/*
 * Public entry point of the gateway. Each method forwards to the matching internal action for
 * threads, forums, the forum catalogue, images, forum selection and background polling. Polling is
 * started for a forum with a handler and stopped by forum name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ForumsBrowser.ObjectGateway
{
    public static class Gateway
    {
        private static readonly object m_lock = new object();
        private static EventHandler<ForumUpdateEventArgs> _update;
        public static event EventHandler<ForumUpdateEventArgs> ForumUpdate
        {
            add
            {
                lock (m_lock)
                {
                    // Removing the handler before adding it keeps each handler registered once.
                    _update -= value;
                    _update += value;
                }
            }
            remove
            {
                lock (m_lock)
                {
                    _update -= value;
                }
            }
        }

        public static ForumsBrowser.BusinessObjects.Thread ThreadGet(string url)
        {
            return ThreadGetAction.Execute(url);
        }

        public static ForumsBrowser.BusinessObjects.Forum ForumGet(string forumName, DateTime? since)
        {
            return ForumGetAction.Execute(forumName,  since);
        }

        public static List<ForumsBrowser.BusinessObjects.ForumCategory> AvailableForumsGet(bool forcerefresh)
        {
            return AvailableForumsGetAction.Execute(forcerefresh);
        }

        public static Image ImageGet(string url)
        {
            return GetImageAction.Execute(url);
        }

        public static void ForumSetSelected(string shortForumName, bool selected)
        {
            ForumSetSelectedAction.Execute(shortForumName, selected);
        }

        /// <summary>
        /// The handler is added both to ForumUpdate and to a new updater for the forum. If that
        /// forum is already being polled, the new updater is dropped and the handler is not
        /// attached to it.
        /// </summary>
        public static void ForumEnableUpdates(string forumName, EventHandler<ForumUpdateEventArgs> handler)
        {
            ForumUpdate += handler;
            new ForumUpdater(forumName, handler);
        }
        
        public static void ForumDisableUpdates(string forumName)
        {
            ForumUpdater.StopUpdates(forumName);
        }
    }
}
