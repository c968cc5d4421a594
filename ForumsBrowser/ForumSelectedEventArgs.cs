namespace ForumsBrowser
{
    using System;

    /// <summary>
    /// The forum selected event args.
    /// </summary>
    public class ForumSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the forum long name.
        /// </summary>
        public string ForumLongName { get; set; }

        /// <summary>
        /// Gets or sets the forum short name.
        /// </summary>
        public string ForumShortName { get; set; }
    }
}
