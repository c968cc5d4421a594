/*
 * Records a thread's last reply as a Guid and a date kept as the raw attribute text.
 */
using System;
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    [XmlRootAttribute("lastReply")]
    public class Reply
    {
        [XmlAttributeAttribute("id")]
        public Guid Id { get; set; }

        [XmlAttributeAttribute("date")]
        public string Date { get; set; }
    }
}
