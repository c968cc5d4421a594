/*
 * Holds one forum's names, id, optional update time, selection flag and thread list, with equality
 * and hashing based only on Id.
 */
using System;
using System.Collections.Generic;

namespace ForumsBrowser.BusinessObjects
{
    public class Forum
    {
        public Forum()
        {
            Threads = new List<Thread>();
        }

        public string LongName { get; set; }
        public string ShortName { get; set; }
        public Guid Id { get; set; }
        public DateTime? Updated { get; set; }
        public IList<Thread> Threads { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// Forums with the same Id are equal whatever their names or threads; null and non-Forum
        /// arguments are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj != null && obj is Forum && (obj as Forum).Id == Id);
        }
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
