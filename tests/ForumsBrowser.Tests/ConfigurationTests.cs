/*
 * Checks the feed, thread and index URLs that Configuration builds, against the localhost:8091
 * address and en-US culture of the test configuration.
 */
using System;
using Xunit;
using Configuration = ForumsBrowser.Common.Configuration;

namespace ForumsBrowser.Tests
{
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test.
            MonoConfiguration.Keep();
        }

        [Fact]
        public void ForumUrlIsBuiltInTheConfiguredCulture()
        {
            Assert.Equal("http://localhost:8091/Forums/en-US/csharpgeneral/threads?outputas=xml",
                Configuration.GetForumUrl("csharpgeneral", null));
        }

        [Fact]
        public void ForumUrlSinceTakesTheTimeAsUtc()
        {
            // The expected URL keeps 05:06:07 and appends Z even though the kind is Local. So the
            // clock value must be sent as it is, not shifted by the machine's offset.
            var since = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Local);

            Assert.Equal("http://localhost:8091/Forums/en-US/csharpgeneral/threads?outputas=xml&since=2026-03-04T05:06:07Z",
                Configuration.GetForumUrl("csharpgeneral", since));
        }

        [Fact]
        public void ThreadAndAvailableForumsUrlsAreBuiltInTheConfiguredCulture()
        {
            var id = new Guid("11111111-2222-3333-4444-555555555555");

            Assert.Equal("http://localhost:8091/Forums/en-US/wpf/thread/11111111-2222-3333-4444-555555555555?outputas=xml",
                Configuration.GetThreadUrl("wpf", id));
            Assert.Equal("http://localhost:8091/Forums/en-US/", Configuration.AvailableForumsUrl);
        }
    }
}
