/*
 * Groups forums under a category name; the constructor starts Forums as an empty list rather than
 * null.
 */
using System.Collections.Generic;

namespace ForumsBrowser.BusinessObjects
{
    public class ForumCategory
    {
        public ForumCategory()
        {
            Forums = new List<Forum>();
        }
        public string CategoryName { get; set; }
        public List<Forum> Forums { get; set; }
    }
}
