/*
 * Root of a single-thread document: one thread plus messages and users lists, both searchable by
 * Guid.
 */
using System.Xml.Serialization;

namespace ForumsBrowser.DataObjects
{
    /// <summary>
    /// Uses the same root element name as ForumData, so the caller must pass the right type to the
    /// serializer.
    /// </summary>
    [XmlRootAttribute("root")]
    public class ThreadData
    {
        [XmlElementAttribute("thread")]
        public Thread Thread { get; set; }

        [XmlArrayItemAttribute("message")]
        [XmlArray("messages")]
        public GuidAccessibleList<Message> Messages { get; set; }

        [XmlArrayItemAttribute("user")]
        [XmlArray("users")]
        public GuidAccessibleList<User> Users { get; set; }
    }
}
