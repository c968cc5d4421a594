/*
 * Integration tests that run Gateway against the stub site. They cover reading the index page,
 * selection kept across refreshes, feeds with and without a since time, and timer-driven updates.
 * They also cover thread fetches that skip deleted messages, user pictures, and behaviour with the
 * site stopped. xUnit shares one fixture across the class but builds the class anew for each test,
 * so each test starts from a fresh copy of the data file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ForumsBrowser.BusinessObjects;
using ForumsBrowser.ObjectGateway;
using Xunit;
using Configuration = ForumsBrowser.Common.Configuration;
using Thread = ForumsBrowser.BusinessObjects.Thread;

namespace ForumsBrowser.Tests
{
    public class GatewayTests : IClassFixture<ForumsSiteFixture>
    {
        /// <summary>
        /// These ids, and Anna's, must match forums.xml, on whose content the assertions depend.
        /// </summary>
        private static readonly Guid AnsweredThread = new Guid("20000000-0000-0000-0000-000000000001");
        private static readonly Guid UnrepliedThread = new Guid("20000000-0000-0000-0000-000000000002");
        private static readonly Guid ThreadWithDeletedReply = new Guid("20000000-0000-0000-0000-000000000003");
        private static readonly Guid WpfThread = new Guid("20000000-0000-0000-0000-000000000004");
        private const string Anna = "40000000-0000-0000-0000-000000000001";
        private readonly ForumsSiteFixture _site;

        public GatewayTests(ForumsSiteFixture site)
        {
            _site = site;
            _site.Reset();
        }

        /// <summary>
        /// The Z is literal text, so the time passed must already be UTC; the callers pass
        /// DateTime.UtcNow.
        /// </summary>
        private void AddReply(Guid threadId, string id, DateTime on)
        {
            _site.Edit(site => site.Elements("thread").Single(t => (Guid)t.Attribute("id") == threadId).Add(
                new XElement("message", new XAttribute("id", id), new XAttribute("authorId", Anna),
                    new XElement("createdOn", on.ToString("yyyy-MM-ddTHH:mm:ssZ")),
                    new XElement("body", "<p>One more thing</p>"))));
        }

        [Fact]
        public void AvailableForumsGetReadsTheIndexPageAndKeepsItUntilForcedToRefresh()
        {
            // true forces the index page to be read, rather than any list kept by an earlier test.
            var categories = Gateway.AvailableForumsGet(true);

            Assert.Equal(new[] { "Visual C#", "Windows Presentation Foundation & XAML", "Data Platform" }, categories.Select(c => c.CategoryName));
            var wpf = categories[1].Forums.Single();
            Assert.Equal("wpf", wpf.ShortName);
            Assert.Equal("Windows Presentation Foundation (WPF)", wpf.LongName);
            Assert.Equal(new[] { "csharpgeneral", "csharplanguage" }, categories[0].Forums.Select(f => f.ShortName));

            // After a category is renamed in the file, false still gives the kept list, and only a
            // forced refresh shows the new name.
            _site.Edit(site => site.Elements("category").First().Attribute("name").Value = "C#");
            Assert.Equal("Visual C#", Gateway.AvailableForumsGet(false)[0].CategoryName);
            Assert.Equal("C#", Gateway.AvailableForumsGet(true)[0].CategoryName);
        }

        [Fact]
        public void ForumSetSelectedIsKeptWithTheAvailableForums()
        {
            Gateway.AvailableForumsGet(true);

            Gateway.ForumSetSelected("wpf", true);
            Assert.Equal(new[] { "wpf" }, Gateway.AvailableForumsGet(false).SelectMany(c => c.Forums).Where(f => f.IsSelected).Select(f => f.ShortName));
            // Selection is checked both on the kept list and after a forced reread, so it must
            // survive a refresh of the index.
            Assert.Equal(new[] { "wpf" }, Gateway.AvailableForumsGet(true).SelectMany(c => c.Forums).Where(f => f.IsSelected).Select(f => f.ShortName));

            Gateway.ForumSetSelected("wpf", false);
            Assert.DoesNotContain(Gateway.AvailableForumsGet(false).SelectMany(c => c.Forums), f => f.IsSelected);
            Assert.DoesNotContain(Gateway.AvailableForumsGet(true).SelectMany(c => c.Forums), f => f.IsSelected);
        }

        [Fact]
        public void ForumGetGivesThreadsWithAuthorsLastRepliersAndMessages()
        {
            var forum = Gateway.ForumGet("csharpgeneral", null);

            Assert.Equal("Visual C# General", forum.LongName);
            Assert.Equal(new Guid("10000000-0000-0000-0000-000000000001"), forum.Id);
            Assert.Equal(3, forum.Threads.Count);
            var answered = forum.Threads.Single(t => t.Id == AnsweredThread);
            Assert.Equal("Anna Asker", answered.Author.DisplayName);
            Assert.Equal("Visual C# General", answered.ForumName);
            Assert.Equal(2, answered.Replies);
            Assert.Equal("Thanks, that works!", answered.LastMessageText);
            Assert.Equal("Anna Asker", answered.LastMessageBy.DisplayName);
            // ToUniversalTime keeps the check independent of the machine's time zone.
            Assert.Equal(new DateTime(2026, 12, 8, 10, 0, 0, DateTimeKind.Utc), answered.LastUpdate.ToUniversalTime());
            Assert.Equal(answered.Url + "?outputas=xml", answered.XmlUrl);

            var unreplied = forum.Threads.Single(t => t.Id == UnrepliedThread);
            Assert.Equal("Mia Microsoft", unreplied.LastMessageBy.DisplayName);
            Assert.True(unreplied.IsComplete);
        }

        [Fact]
        public void ForumGetSinceGivesOnlyTheThreadsChangedAfterIt()
        {
            // This is 09:45 UTC on 8 December; the stub drops threads whose last reply is older,
            // so two of the three remain.
            var forum = Gateway.ForumGet("csharpgeneral", new DateTime(2026, 12, 8, 9, 45, 0, DateTimeKind.Utc));

            Assert.Equal(new[] { AnsweredThread, UnrepliedThread }, forum.Threads.Select(t => t.Id).OrderBy(id => id));
        }

        [Fact]
        public void ForumUpdatesGiveAllThreadsAtOnceThenOnlyTheChangedOnesUntilDisabled()
        {
            // updates holds what each handler got for its own forum, and othersUpdates catches
            // anything a handler got for another forum. The updates list is also the lock and
            // monitor shared by the handlers and waitFor.
            var updates = new List<Forum>();
            var othersUpdates = new List<Forum>();
            var lastArrival = new Dictionary<Forum, DateTime>();
            // Handlers can run on another thread, so they add under the lock and PulseAll wakes
            // any waiting waitFor.
            EventHandler<ForumUpdateEventArgs> HandlerFor(string forumName) => (sender, e) =>
            {
                lock (updates)
                {
                    (e.Forum.ShortName == forumName ? updates : othersUpdates).Add(e.Forum);
                    lastArrival[e.Forum] = DateTime.Now;
                    Monitor.PulseAll(updates);
                    // while the timer goes through the updated forums, one of them is disabled
                    if (forumName == "wpf" && updates.Count(f => f.ShortName == "wpf") == 2)
                        Gateway.ForumDisableUpdates("wpf");
                }
            };
            // Waits until count updates for the forum have arrived or 45 seconds pass.
            // Monitor.Wait releases the lock while waiting and rechecks every second. On timeout
            // it returns what it has, and the assertions then fail.
            Func<string, int, Forum[]> waitFor = (name, count) =>
            {
                lock (updates)
                {
                    var deadline = DateTime.Now.AddSeconds(45);
                    while (updates.Count(f => f.ShortName == name) < count && DateTime.Now < deadline)
                    {
                        Monitor.Wait(updates, 1000);
                    }
                    return updates.Where(f => f.ShortName == name).ToArray();
                }
            };

            Gateway.ForumEnableUpdates("wpf", HandlerFor("wpf"));
            Gateway.ForumEnableUpdates("csharpgeneral", HandlerFor("csharpgeneral"));
            Gateway.ForumEnableUpdates("sqlxml", HandlerFor("sqlxml"));
            try
            {
                // The first update of a forum holds all its threads: the one wpf thread, and the
                // three in csharpgeneral.
                Assert.Equal(new[] { WpfThread }, waitFor("wpf", 1).Single().Threads.Select(t => t.Id));
                Assert.Equal(3, waitFor("csharpgeneral", 1).Single().Threads.Count);

                // csharpgeneral is disabled before its thread gets a reply, so it must get no
                // second update.
                Gateway.ForumDisableUpdates("csharpgeneral");
                AddReply(WpfThread, "30000000-0000-0000-0000-000000000101", DateTime.UtcNow);
                AddReply(UnrepliedThread, "30000000-0000-0000-0000-000000000102", DateTime.UtcNow);

                var wpfUpdate = waitFor("wpf", 2).Last();
                // Single fails unless the second wpf update carries only the thread that changed.
                var changed = wpfUpdate.Threads.Single();
                Assert.Equal(WpfThread, changed.Id);
                Assert.Equal(2, changed.Replies);
                // waitFor returns at once here; exactly one csharpgeneral update proves the
                // disabled forum saw nothing new.
                Assert.Single(waitFor("csharpgeneral", 1));
                // The wpf handler disables wpf while the timer is going through the forums. sqlxml
                // must still be updated in that same round, within 10 seconds of wpf's update.
                var sqlxmlUpdate = waitFor("sqlxml", 2).Last();
                Assert.True(lastArrival[sqlxmlUpdate] - lastArrival[wpfUpdate] < TimeSpan.FromSeconds(10), "sqlxml was left out of the timer's round");
                Assert.Empty(othersUpdates);
            }
            finally
            {
                // Disabled in finally so that a failed assertion leaves no updates running into
                // later tests.
                Gateway.ForumDisableUpdates("wpf");
                Gateway.ForumDisableUpdates("csharpgeneral");
                Gateway.ForumDisableUpdates("sqlxml");
            }
        }

        [Fact]
        public void ThreadGetGivesAllMessagesButDeletedOnesWithTheirAuthors()
        {
            // GetThreadUrl gives the ?outputas=xml thread address, as ConfigurationTests checks.
            var thread = Gateway.ThreadGet(Configuration.GetThreadUrl("csharpgeneral", ThreadWithDeletedReply));

            Assert.Equal("Favourite C# feature & why", thread.Title);
            // Only two authors are listed although the thread has a deleted reply, so deleted
            // messages must be left out.
            Assert.Equal(new[] { "Mark Mvp", "Mia Microsoft" }, thread.Messages.Select(m => m.Author.DisplayName));
            Assert.Equal("Mia Microsoft", thread.LastReplier.DisplayName);
            Assert.Equal(new DateTime(2026, 12, 7, 14, 0, 0, DateTimeKind.Utc), thread.LastUpdate.ToUniversalTime());
            Assert.True(thread.IsComplete);
        }

        [Fact]
        public void ImageGetGivesTheUsersPicture()
        {
            // The wpf forum has a single thread, and its author's Image is the /Users/<id>/image
            // address that the stub sets.
            var user = Gateway.ForumGet("wpf", null).Threads.Single().Author;

            var picture = Gateway.ImageGet(user.Image);

            // The stub draws every picture 48 pixels square.
            Assert.Equal(48, picture.Width);
        }

        [Fact]
        public void WithTheSiteDownForumGetGivesNullAndAvailableForumsGetAnEmptyList()
        {
            // This keeps a forum list before the site stops, so the forced refresh below must give
            // an empty list rather than that copy.
            Gateway.AvailableForumsGet(false);
            _site.Stop();
            try
            {
                // A feed from a stopped site must give null rather than throw.
                Assert.Null(Gateway.ForumGet("sqlxml", null));
                Assert.Empty(Gateway.AvailableForumsGet(true));

                // with no forum list kept either, there is no forum to select
                typeof(ForumsBrowser.SiteAccess.SiteAccessService).Assembly.GetType("ForumsBrowser.SiteAccess.Persister")
                    .GetMethod("DeleteData").Invoke(null, new object[] { "availableForums" });
                Gateway.ForumSetSelected("wpf", true);
                Assert.Empty(Gateway.AvailableForumsGet(false));
            }
            finally
            {
                // Restarted in finally because one fixture, and so one site, serves every test in
                // the class.
                _site.Start();
            }
        }
    }
}
