/*
 * Describes one forum a user can pick, by long and short name plus a selected flag; its text form
 * is the long name.
 */
using System;

namespace ForumsBrowser.DataObjects
{
    [Serializable()]
    public class AvailableForum
    {
        public string ForumLongName { get; set; }
        public string ForumShortName { get; set; }
        public bool IsSelected { get; set; }

        public override string ToString()
        {
            return ForumLongName;
        }
    }
}
