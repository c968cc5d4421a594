/*
 * Fetches forum content over HTTP and turns it into data objects for the browser's service
 * contract. Thread and forum feeds are requested as XML and deserialized through one generic
 * helper, after which HTML-encoded topics and subjects are decoded. The list of available forums
 * is scraped from an HTML page with regular expressions, saved to isolated storage through
 * Persister, and reused until a refresh is forced; selection flags live in that saved list. Images
 * are downloaded once per URL and held in a static cache shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using ForumsBrowser.Common;
using ForumsBrowser.DataObjects;
using ForumsBrowser.ServiceContracts;
using System.Text.RegularExpressions;

namespace ForumsBrowser.SiteAccess
{
    public class SiteAccessService : IForumsBrowserService
    {
        /// <summary>
        /// Guards the scraping and saving of the available-forum list so that concurrent refreshes
        /// run one at a time.
        /// </summary>
        static object m_lock = new object();
        /// <summary>
        /// Keyed by image URL and static, so downloaded images outlive any single service instance.
        /// </summary>
        static ConcurrentDictionary<string, Image> m_imageCache = new ConcurrentDictionary<string, Image>();

        /// <summary>
        /// Downloads the URL and deserializes the body as T. Any failure, such as a network error,
        /// a timeout or bad XML, goes to ErrorHandler and yields null, so callers must check the
        /// result.
        /// </summary>
        private T GetData<T>(string url)
            where T : class
        {
            T data = null;
            WebRequest request = WebRequest.Create(url);
            try
            {
                request.Timeout = Configuration.WebRequestTimeout;
                using (WebResponse response = request.GetResponse())
                {
                    XmlSerializer ser = new XmlSerializer(typeof(T));
                    var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    data = (T)ser.Deserialize(XmlReader.Create(response.GetResponseStream(), readerSettings));
                }
            }
            catch (Exception e)
            {
                ErrorHandler.HandleError(e);
            }

            return data;
        }

        public ThreadData GetThread(string url)
        {
            // The query suffix selects the XML output. It is appended only when absent, so passing
            // an already-built feed URL does not double it.
            if (!url.EndsWith("?outputas=xml"))
            {
                url += "?outputas=xml";
            }
            var data = GetData<ThreadData>(url);

            if (data != null)
            {
                data.Thread.Topic = HttpUtility.HtmlDecode(data.Thread.Topic);
                foreach (var msg in data.Messages)
                {
                    msg.Subject = HttpUtility.HtmlDecode(msg.Subject);
                }
            }

            return data;
        }

        public ThreadData GetThread(string forumName, Guid id)
        {
            var url = Configuration.GetThreadUrl(forumName, id);
            return GetThread(url);
        }

        public ForumData GetPosts(string forumName, DateTime? since)
        {
            var url = Configuration.GetForumUrl(forumName, since);
            var data = GetData<ForumData>(url);

            if (data != null)
            {
                foreach (DataObjects.Thread thread in data.Threads)
                {
                    thread.Topic = HttpUtility.HtmlDecode(thread.Topic);
                }

                foreach (DataObjects.Message msg in data.Messages)
                {
                    msg.Subject = HttpUtility.HtmlDecode(msg.Subject);
                }
            }

            return data;
        }

        public AvailableForumData GetAvailableForums(bool forceRefresh)
        {
            var data = Persister.GetData<AvailableForumData>("availableForums");

            lock (m_lock)
            {
                try
                {
                    // The stored list is returned as it is unless none was saved or a refresh is
                    // requested.
                    if (data == null || forceRefresh)
                    {
                        // The previous list is kept so that forums selected before the refresh
                        // stay selected afterwards.
                        var stored = data;
                        data = new AvailableForumData();
                        var url = Configuration.AvailableForumsUrl;

                        WebRequest request = WebRequest.Create(url);
                        WebResponse response = request.GetResponse();

                        // Captures the category title: the text of the link inside the category
                        // heading, up to the next tag.
                        var searchCategories = "<li class=\"category box\"><h2><a.+?>(.+?)<";

                        using (var sr = new StreamReader(response.GetResponseStream()))
                        {
                            var webData = sr.ReadToEnd();

                            foreach (Match categoryMatch in
                                        Regex
                                            .Matches(webData,
                                                searchCategories,
                                                RegexOptions.Singleline)
                                            .OfType<Match>())
                            {
                                var category = new AvailableForumCategory()
                                {
                                    CategoryName = HttpUtility.HtmlDecode(categoryMatch.Groups[1].Value)
                                };

                                // The whole heading match is escaped and used as a literal anchor.
                                // The forums for this category are the text after it, up to the
                                // next category box or the end of the page.
                                var escapedSearchCategory = Regex.Escape(categoryMatch.Value);
                                var searchForums = escapedSearchCategory + "(.+?)(category box|$)";
                                var subText = Regex.Match(webData, searchForums, RegexOptions.Singleline).Groups[1].Value;

                                foreach (Match forumMatch in
                                            Regex.Matches(subText,
                                                        "<li class=\"forum\".+?.+?<a href=\"(.+?)\">(.+?)<.+?</li>",
                                                        RegexOptions.Singleline)
                                                .OfType<Match>())
                                {
                                    var forum = new AvailableForum();
                                    forum.ForumLongName = HttpUtility.HtmlDecode(forumMatch.Groups[2].Value);
                                    // Takes the second path segment after Forums/ in the link, so
                                    // a link ending in Forums/a/b/ yields the short name b. A link
                                    // that does not match the pattern gives an empty name.
                                    forum.ForumShortName = Regex.Match(forumMatch.Groups[1].Value, 
                                                                    "http://social.msdn.microsoft.com/Forums/.+?/(.+?)/",
                                                                    RegexOptions.Singleline).Groups[1].Value;
                                    // A forum is selected only if the previous list had it
                                    // selected under the same short name.
                                    forum.IsSelected = stored != null && stored.Categories.SelectMany(c => c.AvailableForums)
                                                                    .Any(f => f.IsSelected && f.ForumShortName == forum.ForumShortName);
                                    category.AvailableForums.Add(forum);
                                }
                                data.Categories.Add(
                                    category
                                );
                            }
                        }


                        SaveAvailableForums(data);
                    }
                }
                catch (Exception e)
                {
                    // Any failure during the scrape or save is reported, and the method returns
                    // null rather than the partly built or previously stored list.
                    ErrorHandler.HandleError(e);
                    return null;
                }
            }

            return data;
        }

        private void SaveAvailableForums(AvailableForumData availableForums)
        {
            Persister.SaveData(availableForums, "availableForums");
        }

        public Image GetImage(string url)
        {
            // Failed downloads are not cached, so a later call for the same URL tries again.
            if (!m_imageCache.ContainsKey(url))
            {
                WebRequest request = WebRequest.Create(url);
                try
                {
                    request.Timeout = 3000;
                    // The response is copied into memory first because the image is decoded after
                    // the response has been disposed.
                    var stream = new MemoryStream();
                    using (WebResponse response = request.GetResponse())
                        response.GetResponseStream().CopyTo(stream);
                    m_imageCache[url] = Image.FromStream(stream);
                }
                catch (Exception e)
                {
                    ErrorHandler.HandleError(e);
                    return null;
                }
            }

            return m_imageCache[url];
        }

        /// <summary>
        /// Loads the saved list, scraping only if none exists. It then sets the flag on the first
        /// forum with that short name and saves the whole list back, even if no forum matched.
        /// </summary>
        private void SetSelected(string forumShortName, bool selected)
        {
            var forums = GetAvailableForums(false);
            if (forums == null)
                return;
            var chosenForum = forums
                                .Categories.SelectMany(c => c.AvailableForums)
                                .FirstOrDefault(f => f.ForumShortName == forumShortName);
            if (chosenForum != null)
            {
                chosenForum.IsSelected = selected;
            }
            SaveAvailableForums(forums);
        }

        public void AddSelectedForum(string forumShortName)
        {
            SetSelected(forumShortName, true);
        }

        public void RemoveSelectedForum(string forumShortName)
        {
            SetSelected(forumShortName, false);
        }
    }
}
