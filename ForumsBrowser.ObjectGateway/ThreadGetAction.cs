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
                                    select TranslateUserAction.Execute(user)).ToList().ToLookup(u => u.Id);
                var messages = TranslateMessagesAction.Execute(thr.Messages);
                thread = new Thread
                               {
                                   Id = thr.Threads.Id,
                                   Title = thr.Threads.Topic,
                                   Url = thr.Threads.Url,
                                   Author = users[thr.Threads.AuthorId].First(),
                                   CreatedOn = thr.Threads.CreatedOn.FromXmlToDateTime().Value,
                                   Replies = thr.Threads.Replies,
                                   Type = thr.Threads.Type,
                                   Views = thr.Threads.Views
                               };
                foreach (var message in thr.Messages)
                {
                    messages.First(m => m.Id == message.Id).Author = users[message.AuthorId].First(); 
                }
                thread.Messages.AddRange(messages.Where(m=>!m.Deleted).ToList());
                var lastreply = thr.Threads.LastReply;
                if (lastreply != null)
                {
                    thread.LastReplier = users[thr.Messages[thr.Threads.LastReply.Id].AuthorId].First();
                    thread.LastRepliedOn = thr.Threads.LastReply.Date.FromXmlToDateTime();
                }
            }
            return thread;
        }
    }
}
