/*
 * Maps one forum element from XML: the Guid, short name, type, lock state and counts come from
 * attributes, while the display name, description and link come from child elements.
 */
using System;
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    public class Forum
    {
        [XmlAttributeAttribute("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Read from the name attribute; this is the short name, separate from the displayName
        /// element below.
        /// </summary>
        [XmlAttributeAttribute("name")]
        public string ShortName { get; set; }

        [XmlAttributeAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// XmlSerializer reads this as an xsd boolean, so the attribute must be true, false, 1 or
        /// 0, or deserialization fails.
        /// </summary>
        [XmlAttributeAttribute("locked")]
        public bool Locked { get; set; }

        [XmlAttributeAttribute("threads")]
        public int ThreadCount { get; set; }

        [XmlAttributeAttribute("messages")]
        public int MessageCount { get; set; }

        [XmlAttributeAttribute("unanswered")]
        public int Unanswered { get; set; }

        [XmlAttributeAttribute("answered")]
        public int Answered { get; set; }

        [XmlElementAttribute("displayName")]
        public string DisplayName { get; set; }

        [XmlElementAttribute("description")]
        public string Description { get; set; }

        [XmlElementAttribute("url")]
        public string Url { get; set; }

    }
}
