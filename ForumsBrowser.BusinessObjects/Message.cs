/*
 * Holds one forum post with its author, flags, vote count and HTML Body, and derives a plain-text
 * version of that body on each read.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace ForumsBrowser.BusinessObjects
{
    public class Message
    {
        public Guid Id { get; set; }
        public bool Root { get; set; }
        public int HelpfulVotes { get; set; }
        public bool HasCode { get; set; }
        public bool Abusive { get; set; }
        public DateTime CreatedOn { get; set; }
        public string Url { get; set; }
        public bool Answer { get; set; }
        public string Status { get; set; }
        public bool Deleted { get; set; }
        public string Subject { get; set; }
        public User Author { get; set; }
        public string Body { get; set; }
        public string CleanedBody
        {
            get
            {
                // Turns each exact "<br/>" into a newline, strips every other tag with a lazy
                // match, then decodes entities; e.g. "a<br/><b>x &amp; y</b>" becomes "a",
                // newline, "x & y". Body must not be null.
                return HttpUtility.HtmlDecode(
                        Regex.Replace(
                            Body.Replace("<br/>", Environment.NewLine),
                            "<.+?>",
                            string.Empty
                        )
                );
            }
        }
    }
}
