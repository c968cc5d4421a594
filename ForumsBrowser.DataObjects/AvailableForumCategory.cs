/*
 * Groups selectable forums under a category name, and shows that name as its text form.
 */
using System;
using System.Collections.Generic;

namespace ForumsBrowser.DataObjects
{
    [Serializable()]
    public class AvailableForumCategory
    {
        /// <summary>
        /// The list starts empty rather than null, so callers can add forums right away.
        /// </summary>
        public AvailableForumCategory()
        {
            AvailableForums = new List<AvailableForum>();
        }

        public string CategoryName { get; set; }
        public List<AvailableForum> AvailableForums { get; set; }

        public override string ToString()
        {
            return CategoryName;
        }
    }
}
