// Stand-in for the MSDN forums web site (social.msdn.microsoft.com/Forums), which can't be reached here.
// It serves what SiteAccessService reads, from the data file forums.xml beside it, read afresh on each request:
//   /Forums/<culture>/                                      the forums index page, by category
//   /Forums/<culture>/<forum>/threads?outputas=xml[&since=]  a forum's feed (ForumData): the threads changed since `since`
//   /Forums/<culture>/<forum>/thread/<id>[?outputas=xml]     a thread (ThreadData), or the same thread as a web page
//   /Users/<id>/image                                       a user's picture (a blank placeholder)
// Start: mono ForumsSite.exe [address prefix, default http://localhost:8090/] [data file, default forums.xml beside it]
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using ForumsBrowser.DataObjects;
using Thread = ForumsBrowser.DataObjects.Thread;

namespace ForumsSite
{
    public static class Program
    {
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ssZ";

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://localhost:8090/";
            var dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "forums.xml");
            Start(prefix, dataFile);
            Console.WriteLine("Forums site stand-in on " + prefix + " serving " + dataFile);
            System.Threading.Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix, string dataFile)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new System.Threading.Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        var context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(state => Serve(context, dataFile));
                    }
                    catch (Exception)
                    {
                        // the listener was stopped
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListenerContext context, string dataFile)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                Site site;
                using (var stream = File.OpenRead(dataFile))
                {
                    site = (Site)new XmlSerializer(typeof(Site)).Deserialize(stream);
                }
                var root = request.Url.GetLeftPart(UriPartial.Authority);
                var path = request.Url.AbsolutePath.Trim('/').Split('/');
                var asXml = request.QueryString["outputas"] == "xml";

                if (path.Length == 2 && path[0] == "Forums")
                {
                    WriteText(response, "text/html", IndexPage(site, path[1]));
                }
                else if (path.Length == 4 && path[0] == "Forums" && path[3] == "threads" && asXml)
                {
                    var since = request.QueryString["since"];
                    WriteXml(response, Feed(site, root, path[1], path[2], since == null ? (DateTime?)null : ParseDate(since)));
                }
                else if (path.Length == 5 && path[0] == "Forums" && path[3] == "thread")
                {
                    var data = ThreadFeed(site, root, path[1], path[2], new Guid(path[4]));
                    if (asXml || data == null)
                    {
                        WriteXml(response, data);
                    }
                    else
                    {
                        WriteText(response, "text/html", ThreadPage(data));
                    }
                }
                else if (path.Length == 3 && path[0] == "Users" && path[2] == "image" && site.Users.Any(u => u.Id == new Guid(path[1])))
                {
                    using (var picture = new Bitmap(48, 48))
                    using (var stream = new MemoryStream())
                    {
                        picture.Save(stream, ImageFormat.Png);
                        Write(response, "image/png", stream.ToArray());
                    }
                }
                else
                {
                    response.StatusCode = 404;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        private static string IndexPage(Site site, string culture)
        {
            var page = new StringBuilder("<html><body><ul>");
            foreach (var category in site.Categories)
            {
                page.Append("<li class=\"category box\"><h2><a href=\"#\">" + WebUtility.HtmlEncode(category.Name) + "</a></h2><ul>");
                foreach (var forum in category.Forums)
                {
                    page.Append("<li class=\"forum\"><h3><a href=\"http://social.msdn.microsoft.com/Forums/" + culture + "/" + forum.ShortName + "/\">"
                        + WebUtility.HtmlEncode(forum.DisplayName) + "</a></h3></li>");
                }
                page.Append("</ul></li>");
            }
            return page.Append("</ul></body></html>").ToString();
        }

        private static ForumData Feed(Site site, string root, string culture, string forumName, DateTime? since)
        {
            var forum = FindForum(site, forumName);
            if (forum == null)
            {
                return null;
            }

            var data = new ForumData
            {
                Forum = forum,
                Threads = new GuidAccessibleList<Thread>(),
                Messages = new GuidAccessibleList<Message>(),
                Users = new GuidAccessibleList<User>()
            };
            foreach (var siteThread in site.Threads.Where(t => t.Forum == forumName))
            {
                var thread = ToThread(siteThread, root, culture, forum);
                if (since.HasValue && ParseDate(thread.LastReply.Date) < since.Value)
                {
                    continue;
                }

                var lastReply = siteThread.Messages.First(m => m.Id == thread.LastReply.Id);
                data.Threads.Add(thread);
                data.Messages.Add(lastReply);
                AddUser(data.Users, site, root, thread.AuthorId);
                AddUser(data.Users, site, root, lastReply.AuthorId);
            }
            return data;
        }

        private static ThreadData ThreadFeed(Site site, string root, string culture, string forumName, Guid id)
        {
            var forum = FindForum(site, forumName);
            var siteThread = site.Threads.FirstOrDefault(t => t.Id == id && t.Forum == forumName);
            if (forum == null || siteThread == null)
            {
                return null;
            }

            var data = new ThreadData
            {
                Thread = ToThread(siteThread, root, culture, forum),
                Messages = new GuidAccessibleList<Message>(),
                Users = new GuidAccessibleList<User>()
            };
            data.Messages.AddRange(siteThread.Messages);
            foreach (var message in siteThread.Messages)
            {
                AddUser(data.Users, site, root, message.AuthorId);
            }
            return data;
        }

        private static Forum FindForum(Site site, string forumName)
        {
            return site.Categories.SelectMany(c => c.Forums).FirstOrDefault(f => f.ShortName == forumName);
        }

        // The thread as the feeds give it: its start, its reply count and its last reply come from its messages that are not deleted.
        private static Thread ToThread(SiteThread siteThread, string root, string culture, Forum forum)
        {
            var messages = siteThread.Messages.Where(m => !m.Deleted).ToList();
            var last = messages.Last();
            return new Thread
            {
                Id = siteThread.Id,
                DiscussionGroupId = forum.Id,
                AuthorId = messages.First().AuthorId,
                Replies = messages.Count - 1,
                Views = siteThread.Views,
                Topic = siteThread.Topic,
                CreatedOn = messages.First().CreatedOn,
                Url = root + "/Forums/" + culture + "/" + forum.ShortName + "/thread/" + siteThread.Id,
                Type = siteThread.Type,
                LastReply = new Reply { Id = last.Id, Date = last.CreatedOn }
            };
        }

        private static void AddUser(GuidAccessibleList<User> users, Site site, string root, Guid id)
        {
            if (users[id] == null)
            {
                var user = site.Users.First(u => u.Id == id);
                user.SmallImageUrl = user.LargeImageUrl = user.XLargeImageUrl = root + "/Users/" + id + "/image";
                users.Add(user);
            }
        }

        private static string ThreadPage(ThreadData data)
        {
            var page = new StringBuilder("<html><head><title>" + WebUtility.HtmlEncode(data.Thread.Topic) + "</title></head><body>");
            page.Append("<h1>" + WebUtility.HtmlEncode(data.Thread.Topic) + "</h1>");
            foreach (var message in data.Messages.Where(m => !m.Deleted))
            {
                page.Append("<div><p><b>" + WebUtility.HtmlEncode(data.Users[message.AuthorId].DisplayName) + "</b> " + message.CreatedOn + "</p>" + message.Body + "</div>");
            }
            return page.Append("</body></html>").ToString();
        }

        private static DateTime ParseDate(string value)
        {
            return DateTime.ParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }

        private static void WriteXml(HttpListenerResponse response, object data)
        {
            if (data == null)
            {
                response.StatusCode = 404;
                return;
            }

            using (var stream = new MemoryStream())
            {
                new XmlSerializer(data.GetType()).Serialize(stream, data);
                Write(response, "text/xml", stream.ToArray());
            }
        }

        private static void WriteText(HttpListenerResponse response, string contentType, string text)
        {
            Write(response, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
