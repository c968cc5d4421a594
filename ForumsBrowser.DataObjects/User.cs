/*
 * Maps one user element. Only the Guid is an attribute. Every other field, including the flags,
 * image links, counts and last activity time, is read from a child element.
 */
using System;
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    [XmlRootAttribute("user")]
    public class User : IGuidIdObject
    {
        [XmlAttributeAttribute("id")]
        public Guid Id { get; set; }

        [XmlElementAttribute("displayName")]
        public string DisplayName { get; set; }

        [XmlElementAttribute("microsoft")]
        public bool Microsoft { get; set; }

        [XmlElementAttribute("mvp")]
        public bool MVP { get; set; }

        [XmlElementAttribute("partner")]
        public bool Partner { get; set; }

        /// <summary>
        /// The three image properties hold link text from the smallImage, largeImage and
        /// xlargeImage elements; nothing here fetches them.
        /// </summary>
        [XmlElementAttribute("smallImage")]
        public string SmallImageUrl { get; set; }

        [XmlElementAttribute("largeImage")]
        public string LargeImageUrl { get; set; }

        [XmlElementAttribute("xlargeImage")]
        public string XLargeImageUrl { get; set; }

        [XmlElementAttribute("url")]
        public string Url { get; set; }

        /// <summary>
        /// Kept as raw text, like the other dates in these types.
        /// </summary>
        [XmlElementAttribute("lastActive")]
        public string LastActive { get; set; }

        /// <summary>
        /// The integer elements must parse as int or deserialization fails; an absent element
        /// leaves 0.
        /// </summary>
        [XmlElementAttribute("points")]
        public int Points { get; set; }

        [XmlElementAttribute("posts")]
        public int Posts { get; set; }

        [XmlElementAttribute("answers")]
        public int Answers { get; set; }

        [XmlElementAttribute("stars")]
        public int Stars { get; set; }

        [XmlElementAttribute("threadsUrl")]
        public string ThreadsUrl { get; set; }

        [XmlElementAttribute("isInappropriate")]
        public bool IsInappropriate { get; set; }

        /// <summary>
        /// Returns DisplayName, which is null when the element was absent, so ToString can return
        /// null.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
