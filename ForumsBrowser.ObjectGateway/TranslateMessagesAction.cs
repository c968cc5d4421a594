/*
 * Turns service messages into business messages one for one, in the same order. Fields are copied
 * unchanged, except CreatedOn, which is parsed from its string form. Deleted messages are kept,
 * and authors are not set here but filled in by callers from their user lookups.
 */
using System.Collections.Generic;
using System.Linq;
using BO = ForumsBrowser.BusinessObjects;
using DO = ForumsBrowser.DataObjects;

namespace ForumsBrowser.ObjectGateway
{
    internal static class TranslateMessagesAction
    {
        internal static List<BO.Message> Execute(List<DO.Message> messages)
        {
            // A null list makes Select throw ArgumentNullException, and a CreatedOn that cannot be
            // parsed makes Value throw InvalidOperationException.
            return messages.Select(message => new BO.Message
                                                  {
                                                      Abusive = message.Abusive, 
                                                      Answer = message.Answer, 
                                                      Body = message.Body, 
                                                      CreatedOn = message.CreatedOn.FromXmlToDateTime().Value, 
                                                      Deleted = message.Deleted, 
                                                      HasCode = message.HasCode, 
                                                      HelpfulVotes = message.HelpfulVotes, 
                                                      Id = message.Id, 
                                                      Root = message.Root, 
                                                      Status = message.Status, 
                                                      Subject = message.Subject, 
                                                      Url = message.Url
                                                  }).ToList();
        }
    }
}
