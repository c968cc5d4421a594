/*
 * Root of a forum document: one forum element plus the threads, messages and users lists, each
 * wrapped in its own container element and searchable by Guid.
 */
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    [XmlRootAttribute("root")]
    public class ForumData
    {
        [XmlElementAttribute("forum")]
        public Forum Forum { get; set; }

        /// <summary>
        /// Each thread element inside the threads element becomes one list entry.
        /// </summary>
        [XmlArrayAttribute("threads")]
        [XmlArrayItemAttribute("thread")]
        public GuidAccessibleList<Thread> Threads { get; set; }

        [XmlArrayItemAttribute("message")]
        [XmlArray("messages")]
        public GuidAccessibleList<Message> Messages { get; set; }

        [XmlArrayItemAttribute("user")]
        [XmlArray("users")]
        public GuidAccessibleList<User> Users { get; set; }

    }
}
