/*
 * Maps one message element. Identity, parent, author, votes and flags come from attributes, while
 * the creation time, body, link, answer flag, status, deleted flag and subject come from child
 * elements. The histories element holds History entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    [XmlRootAttribute("message")]
    public class Message : IGuidIdObject
    {
        [XmlAttributeAttribute("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Links to another message by Guid; look it up with the Guid indexer of a
        /// GuidAccessibleList&lt;Message&gt;.
        /// </summary>
        [XmlAttributeAttribute("parent")]
        public Guid ParentId { get; set; }

        [XmlAttributeAttribute("root")]
        public bool Root { get; set; }

        /// <summary>
        /// Look this up with the Guid indexer of the users list.
        /// </summary>
        [XmlAttributeAttribute("authorId")]
        public Guid AuthorId { get; set; }

        [XmlAttributeAttribute("helpfulVotes")]
        public int HelpfulVotes { get; set; }

        [XmlAttributeAttribute("hasCode")]
        public bool HasCode { get; set; }

        [XmlAttributeAttribute("abusive")]
        public bool Abusive { get; set; }

        /// <summary>
        /// Kept as raw text; no date parsing happens here.
        /// </summary>
        [XmlElementAttribute("createdOn")]
        public string CreatedOn { get; set; }

        [XmlElementAttribute("body")]
        public string Body { get; set; }

        [XmlElementAttribute("url")]
        public string Url { get; set; }

        /// <summary>
        /// Unlike the flags above, answer and deleted are child elements, not attributes.
        /// </summary>
        [XmlElementAttribute("answer")]
        public bool Answer { get; set; }
        [XmlElementAttribute("status")]
        public string Status { get; set; }
        [XmlElementAttribute("deleted")]
        public bool Deleted { get; set; }
        [XmlElementAttribute("subject")]
        public string Subject { get; set; }

        /// <summary>
        /// Each history element inside histories becomes one History entry.
        /// </summary>
        [XmlArray("histories")]
        [XmlArrayItemAttribute("history")]
        public List<History> Histories { get; set; }
    }
}
