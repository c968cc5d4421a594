using System;
using System.Collections.Generic;
using System.Linq;

namespace ForumsBrowser.BusinessObjects
{
    public class Thread
    {
        public Thread()
        {
            Messages = new List<Message>();
            // A newly constructed thread counts as new until a caller clears IsNew.
            IsNew = true;
        }

        public Guid Id { get; set; }
        public string Title { get; set; }
        public User Author { get; set; }
        public string Url { get; set; }
        public int Replies { get; set; }
        public int Views { get; set; }
        public DateTime CreatedOn { get; set; }
        public string Type { get; set; }
        public List<Message> Messages { get; private set; }
        public User LastReplier { get; set; }
        public DateTime? LastRepliedOn { get; set; }
        public string ForumName { get; set; }

        public string LastMessageText
        {
            get
            {
                var lastMessage = Messages.LastOrDefault();
                if (lastMessage != null)
                {
                    return lastMessage.CleanedBody;
                }
                return string.Empty;
            }
        }
        public User LastMessageBy
        {
            get
            {
                return LastReplier ?? Author;
            }
        }
        public bool HasReplies
        {
            get
            {
                return Replies > 0;
            }
        }
        public DateTime LastUpdate
        {
            get
            {
                return LastRepliedOn ?? CreatedOn;
            }
        }
        public bool IsComplete
        {
            get
            {
                // Messages includes the root post, so four messages with Replies of 3 means every
                // reply is loaded.
                return Messages.Count - 1 == Replies;
            }
        }
        public bool IsNew { get; set; }
        public override bool Equals(object obj)
        {
            return (obj != null && obj is Thread && (obj as Thread).Id == Id);
        }
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
        /// <summary>
        /// Copies fields only from a thread with the same Id. It returns false and changes nothing
        /// otherwise, including on null.
        /// </summary>
        public bool Update(Thread other)
        {
            if (other != null && this.Id == other.Id)
            {
                this.Id = other.Id;
                this.Title = other.Title;
                this.Author = other.Author;
                this.Url = other.Url;
                // A changed reply count marks the thread new again. An unchanged count leaves
                // IsNew as it was.
                if (this.Replies != other.Replies)
                {
                    IsNew = true;
                }
                this.Replies = other.Replies;
                this.Views = other.Views;
                this.CreatedOn = other.CreatedOn;
                this.Type = other.Type;
                // Takes the other thread's list itself, so both threads then share one Messages
                // list.
                this.Messages = other.Messages;
                this.LastReplier = other.LastReplier;
                this.LastRepliedOn = other.LastRepliedOn;
                // A null or empty incoming forum name keeps the one already set.
                if (!string.IsNullOrEmpty(other.ForumName))
                {
                    this.ForumName = other.ForumName;
                }
                return true;
            }
            return false;
        }
        public string XmlUrl
        {
            get
            {
                return this.Url + "?outputas=xml";
            }
        }
        public override string ToString()
        {
            return this.Title;
        }
    }
}
