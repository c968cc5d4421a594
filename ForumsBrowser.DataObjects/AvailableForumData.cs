/*
 * Serializable top-level container of forum categories; the constructor gives an empty category
 * list rather than null.
 */
using System;
using System.Collections.Generic;

namespace ForumsBrowser.DataObjects
{
    [Serializable()]
    public class AvailableForumData
    {
        public AvailableForumData()
        {
            Categories = new List<AvailableForumCategory>();
        }

        public List<AvailableForumCategory> Categories { get; set; }
    }
}
