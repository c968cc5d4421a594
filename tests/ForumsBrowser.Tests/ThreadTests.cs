/*
 * Tests how Thread merges an update and derives its display values: Update merging a later copy of
 * the same thread, IsComplete comparing the message count with Replies, the fallbacks of
 * LastUpdate and LastMessageBy, and the markup cleanup of LastMessageText. Each test builds its
 * threads with object initializers and checks the results; the only state the tests share is
 * ThreadId.
 */
using System;
using ForumsBrowser.BusinessObjects;
using Xunit;

namespace ForumsBrowser.Tests
{
    public class ThreadTests
    {
        public ThreadTests()
        {
            // Calling Keep runs the MonoConfiguration static constructor before any test body, so
            // the configuration reset happens first.
            MonoConfiguration.Keep();
        }

        /// <summary>
        /// Shared by both threads in a test so that Update sees them as the same thread.
        /// </summary>
        private static readonly Guid ThreadId = Guid.NewGuid();

        [Fact]
        public void UpdateMarksThreadNewAgainOnlyWhenItsReplyCountChanged()
        {
            var thread = new Thread { Id = ThreadId, Replies = 1, IsNew = false, ForumName = "kept" };

            // With an unchanged reply count, Update still returns true and copies Title, but IsNew
            // stays false; the copy's null ForumName leaves "kept" in place.
            Assert.True(thread.Update(new Thread { Id = ThreadId, Replies = 1, Title = "same replies" }));
            Assert.False(thread.IsNew);
            Assert.Equal("same replies", thread.Title);
            Assert.Equal("kept", thread.ForumName);

            Assert.True(thread.Update(new Thread { Id = ThreadId, Replies = 2, ForumName = "other" }));
            Assert.True(thread.IsNew);
            Assert.Equal(2, thread.Replies);
            Assert.Equal("other", thread.ForumName);
        }

        [Fact]
        public void UpdateIgnoresNullAndOtherThreads()
        {
            var thread = new Thread { Id = ThreadId, Title = "mine" };

            Assert.False(thread.Update(null));
            Assert.False(thread.Update(new Thread { Id = Guid.NewGuid(), Title = "theirs" }));
            Assert.Equal("mine", thread.Title);
        }

        [Fact]
        public void IsCompleteWhenItHoldsTheRootAndEveryReply()
        {
            // Replies = 1 means the root message plus one reply, so two messages are needed.
            var thread = new Thread { Replies = 1 };
            thread.Messages.Add(new Message());
            Assert.False(thread.IsComplete);

            thread.Messages.Add(new Message());
            Assert.True(thread.IsComplete);
        }

        [Fact]
        public void LastUpdateAndLastMessageByFallBackToTheThreadsStart()
        {
            var author = new User { DisplayName = "author" };
            var thread = new Thread { Author = author, CreatedOn = new DateTime(2026, 1, 1) };
            Assert.Equal(new DateTime(2026, 1, 1), thread.LastUpdate);
            Assert.Same(author, thread.LastMessageBy);

            var replier = new User { DisplayName = "replier" };
            thread.LastReplier = replier;
            thread.LastRepliedOn = new DateTime(2026, 2, 1);
            Assert.Equal(new DateTime(2026, 2, 1), thread.LastUpdate);
            Assert.Same(replier, thread.LastMessageBy);
        }

        [Fact]
        public void LastMessageTextIsTheLastMessagesCleanedBody()
        {
            var thread = new Thread();
            Assert.Equal(string.Empty, thread.LastMessageText);

            thread.Messages.Add(new Message { Body = "first" });
            thread.Messages.Add(new Message { Body = "<p>Fish &amp; <b>chips</b><br/>please</p>" });
            // Tags are dropped, &amp; is decoded to &, and <br/> becomes a newline.
            Assert.Equal("Fish & chips" + Environment.NewLine + "please", thread.LastMessageText);
        }
    }
}
