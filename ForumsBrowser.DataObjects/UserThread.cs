/*
 * Maps a user's relation to one thread, keyed by a Guid: whether they took part, whether they
 * subscribed, and when they last viewed it, kept as raw text.
 */
using System;
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    [XmlRootAttribute("userThread")]
    public class UserThread : IGuidIdObject
    {
        [XmlAttributeAttribute("id")]
        public Guid Id { get; set; }

        [XmlElementAttribute("participated")]
        public bool Participated { get; set; }

        [XmlElementAttribute("subscribed")]
        public bool Subscribed { get; set; }

        [XmlElementAttribute("lastView")]
        public string LastView { get; set; }
    }
}
