/*
 * Builds a business Forum for one forum, either in full (since is null) or as an incremental fetch
 * of activity after a time. It translates the response's users, threads and messages, and attaches
 * each message to the thread whose last reply it is. Threads left with no message are loaded
 * through ThreadGetAction, then the author and last-reply fields are set. A shared cache keeps the
 * forum record per name, so incremental responses that omit it can still be labelled.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ForumsBrowser.DataObjects;
using BO = ForumsBrowser.BusinessObjects;

namespace ForumsBrowser.ObjectGateway
{
    internal static class ForumGetAction
    {
        /// <summary>
        /// Holds the last forum record seen for each forum name. It is shared by all callers and
        /// threads, and is overwritten whenever a response carries a record.
        /// </summary>
        internal static ConcurrentDictionary<string, Forum> forumCache = new ConcurrentDictionary<string, Forum>();
        internal static BO.Forum Execute(string forumName, DateTime? since)
        {
            // For a forum never seen before, an incremental fetch first runs a full fetch and
            // discards its result. This fills the cache with the forum record needed when an
            // incremental response omits it.
            if (!forumCache.ContainsKey(forumName)&&since.HasValue)
            {
                Execute(forumName, null);
            }
            var data = ServiceFactory.Service.GetPosts(forumName, since);
            var forum = new BO.Forum();

            if (data != null)
            {


                if (data.Forum != null)
                {
                    forumCache[forumName] = data.Forum;
                }
                // If the response has no forum record and none is cached, the indexer throws
                // KeyNotFoundException.
                data.Forum = data.Forum ?? forumCache[forumName];
                
                // This is a lookup by user id. The later Single calls need exactly one user per
                // id, or they throw.
                var users = (from user in data.Users
                             select TranslateUserAction.Execute(user)).ToLookup(u => u.Id);

                var threads = (from t in data.Threads
                               select new BO.Thread
                                   {
                                       Title = t.Topic,
                                       Id = t.Id,
                                       Url = t.Url,
                                       CreatedOn = t.CreatedOn.FromXmlToDateTime().Value,
                                       Replies = t.Replies,
                                       Type = t.Type,
                                       Views = t.Views
                                   }).ToList();

                var messages = TranslateMessagesAction.Execute(data.Messages).ToLookup(t => t.Id);

                var lastReplies = data.Threads.Where(t => t.LastReply != null).Select(t => new { MessageId = t.LastReply.Id, ThreadId = t.Id }).ToLookup(x=>x.MessageId);

                foreach (var thread in threads)
                {
                    // Every thread is labelled with the forum's display name, not its short name.
                    thread.ForumName = data.Forum.DisplayName;
                }

                foreach (var message in data.Messages)
                {
                    messages[message.Id].Single().Author = users[message.AuthorId].Single();

                    // Every message in the response must be the last reply of exactly one thread,
                    // or Single throws.
                    Guid threadId = lastReplies[message.Id].Single().ThreadId;

                    threads.First(t => t.Id == threadId).Messages.Add(messages[message.Id].Single());

                }


                foreach (var thread in data.Threads)
                {
                    var bothread = threads.First(th => th.Id == thread.Id);
                    // A thread that got no message from this response is loaded in full by its
                    // URL, one service call per thread. A null result leaves the thread empty.
                    if (bothread.Messages.Count == 0)
                    {
                        var th = ThreadGetAction.Execute(bothread.Url);
                        if (th != null)
                        {
                            bothread.Messages.AddRange(th.Messages);
                        }
                    }
                    bothread.Author = users[thread.AuthorId].Single();
                    if (bothread.Replies > 0)
                    {
                        // The newest message by CreatedOn sets the last-reply fields. Threads
                        // reporting zero replies keep these fields unset.
                        var lastMessage = bothread.Messages.OrderByDescending(x => x.CreatedOn).FirstOrDefault();
                        if (lastMessage != null)
                        {
                            bothread.LastRepliedOn = lastMessage.CreatedOn;
                            bothread.LastReplier = lastMessage.Author;
                        }
                    }


                }
                forum.ShortName = data.Forum.ShortName;
                forum.LongName = data.Forum.DisplayName;
                forum.Id = data.Forum.Id;
                // Updated echoes the request: null for a full fetch, otherwise the since time.
                forum.Updated = since;
                forum.Threads = threads;

                return forum;
            }
            return null;
        }
    }
}
