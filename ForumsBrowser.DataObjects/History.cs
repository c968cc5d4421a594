/*
 * Maps one history entry of a message: its type, its date kept as raw text, and a user's Guid.
 */
using System;
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    [XmlRootAttribute("history")]
    public class History
    {
        [XmlElementAttribute("type")]
        public string Type { get; set; }

        [XmlElementAttribute("date")]
        public string Date { get; set; }

        [XmlElementAttribute("user")]
        public Guid User { get; set; }
    }
}
