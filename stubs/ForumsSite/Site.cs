// Stand-in for the MSDN forums web site: the classes of its data file, forums.xml.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ForumsBrowser.DataObjects;

namespace ForumsSite
{
    [XmlRoot("site")]
    public class Site
    {
        [XmlElement("category")]
        public List<Category> Categories { get; set; }

        [XmlArray("users")]
        [XmlArrayItem("user")]
        public List<User> Users { get; set; }

        [XmlElement("thread")]
        public List<SiteThread> Threads { get; set; }
    }

    public class Category
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlElement("forum")]
        public List<Forum> Forums { get; set; }
    }

    public class SiteThread
    {
        [XmlAttribute("id")]
        public Guid Id { get; set; }

        [XmlAttribute("forum")]
        public string Forum { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("views")]
        public int Views { get; set; }

        [XmlElement("topic")]
        public string Topic { get; set; }

        [XmlElement("message")]
        public List<Message> Messages { get; set; }
    }
}
