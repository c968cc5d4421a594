/*
 * Loads one thread by URL and turns it into a business Thread with authors, its non-deleted
 * messages and last-reply details. Users are put into a lookup by id. Messages are translated and
 * given their authors by id, and deleted messages are dropped only after that. Returns null when
 * the service returns null.
 */
using System.Collections.Generic;
using System.Linq;
using ForumsBrowser.DataObjects;
using ForumsBrowser.BusinessObjects;
using Thread = ForumsBrowser.BusinessObjects.Thread;

namespace ForumsBrowser.ObjectGateway
{
    internal static class ThreadGetAction
    {
        internal static Thread Execute(string url)
        {
            Thread thread = null;
            ThreadData thr = ServiceFactory.Service.GetThread(url);

            if (thr != null)
            {
                var users = (from user in thr.Users
                                    select TranslateUserAction.Execute(user)).ToLookup(u => u.Id);
                var messages = TranslateMessagesAction.Execute(thr.Messages);
                // Author lookups use First, so duplicate user ids are tolerated, but a missing
                // author throws InvalidOperationException.
                thread = new Thread
                               {
                                   Id = thr.Thread.Id,
                                   Title = thr.Thread.Topic,
                                   Url = thr.Thread.Url,
                                   Author = users[thr.Thread.AuthorId].First(),
                                   CreatedOn = thr.Thread.CreatedOn.FromXmlToDateTime().Value,
                                   Replies = thr.Thread.Replies,
                                   Type = thr.Thread.Type,
                                   Views = thr.Thread.Views
                               };
                foreach (var message in thr.Messages)
                {
                    messages.First(m => m.Id == message.Id).Author = users[message.AuthorId].First(); 
                }
                // Deleted messages are filtered out here, while ForumGetAction keeps them.
                thread.Messages.AddRange(messages.Where(m=>!m.Deleted));
                var lastReply = thr.Thread.LastReply;
                if (lastReply != null)
                {
                    thread.LastReplier = users[thr.Messages[lastReply.Id].AuthorId].First();
                    // LastRepliedOn stays null if the date cannot be parsed, unlike CreatedOn,
                    // whose Value throws.
                    thread.LastRepliedOn = lastReply.Date.FromXmlToDateTime();
                }
            }
            return thread;
        }
    }
}
