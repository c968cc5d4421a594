/*
 * Describes a forum user's profile, badges and activity counts, derives an answer percentage from
 * those counts, and shows as its display name when converted to text.
 */
using System;

namespace ForumsBrowser.BusinessObjects
{
    public class User
    {
        public Guid Id { get; set; }
        public string DisplayName { get; set; }
        public bool MVP { get; set; }
        public bool Partner { get; set; }
        public bool Microsoft { get; set; }
        public string Url { get; set; }
        public DateTime LastActive { get; set; }
        public int Answers { get; set; }
        public int Stars { get; set; }
        public bool IsInappropriate { get; set; }
        public string ThreadsUrl { get; set; }
        public int Points { get; set; }
        public int Posts { get; set; }
        public double Ratio
        {
            get
            {
                // Percentage of posts that are answers; zero posts gives 0.0 instead of dividing
                // by zero, e.g. 3 answers over 12 posts gives 25.0.
                return Posts == 0 ? 0.0 : ((double)Answers / Posts) * 100.0;
            }
        }
        public string Image { get; set; }

        /// <summary>
        /// The text form is the display name alone.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
