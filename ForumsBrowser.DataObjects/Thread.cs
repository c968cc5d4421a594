/*
 * Maps one thread element: ids, counts and type are attributes, while topic, creation time, link
 * and the nested lastReply element are child elements.
 */
using System;
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    [XmlRootAttribute("thread")]
    public class Thread : IGuidIdObject
    {
        [XmlAttributeAttribute("id")]
        public Guid Id { get; set; }

        [XmlAttributeAttribute("discussionGroupId")]
        public Guid DiscussionGroupId { get; set; }

        [XmlAttributeAttribute("authorId")]
        public Guid AuthorId { get; set; }

        [XmlAttributeAttribute("replies")]
        public int Replies { get; set; }

        [XmlAttributeAttribute("views")]
        public int Views { get; set; }

        [XmlElementAttribute("topic")]
        public string Topic { get; set; }

        [XmlElementAttribute("createdOn")]
        public string CreatedOn { get; set; }

        [XmlElementAttribute("url")]
        public string Url { get; set; }

        /// <summary>
        /// Read from an attribute, even though it is declared among the element-mapped properties.
        /// </summary>
        [XmlAttributeAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// Deserialized from a nested lastReply element into a Reply; it stays null when that
        /// element is absent.
        /// </summary>
        [XmlElementAttribute("lastReply")]
        public Reply LastReply { get; set; }
    }
}
