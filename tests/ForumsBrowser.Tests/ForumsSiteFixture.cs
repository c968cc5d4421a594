/*
 * Serves the stub site over a temporary copy of forums.xml; Reset restores the copy and Edit
 * rewrites it as XML. The site rereads the file on every request, so an edit shows on the next
 * call. Stop and Start take the site down and bring it back on the same address.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using Configuration = ForumsBrowser.Common.Configuration;

namespace ForumsBrowser.Tests
{
    // Runs the stand-in forums site from stubs/ on the address that this project's App.config names, over a copy of its data file.
    public class ForumsSiteFixture : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, so Reset must run before the site is queried.
        /// </summary>
        private readonly string _dataFile = Path.GetTempFileName();
        private HttpListener _site;

        public ForumsSiteFixture()
        {
            MonoConfiguration.Keep();
            Start();
        }

        public void Reset()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "forums.xml"), _dataFile, true);
        }

        public void Edit(Action<XElement> change)
        {
            var site = XDocument.Load(_dataFile);
            change(site.Root);
            site.Save(_dataFile);
        }

        public void Start()
        {
            // This keeps only the scheme, host and port, plus the trailing slash that an
            // HttpListener prefix requires.
            _site = ForumsSite.Program.Start(new Uri(Configuration.AvailableForumsUrl).GetLeftPart(UriPartial.Authority) + "/", _dataFile);
        }

        public void Stop()
        {
            _site.Close();
        }

        public void Dispose()
        {
            Stop();
            File.Delete(_dataFile);
        }
    }
}
