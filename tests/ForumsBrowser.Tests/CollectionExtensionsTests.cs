/*
 * Checks the collection extensions on business objects: sorted merging into a list of threads, and
 * AddUnique and Remove with a given or the default equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ForumsBrowser.BusinessObjects;
using ForumsBrowser.Common;
using Xunit;

namespace ForumsBrowser.Tests
{
    public class CollectionExtensionsTests
    {
        private static Thread ThreadOn(int id, int day)
        {
            // The ids differ only in their first field, and each title records its id and day, so
            // the final order can be read from the titles alone.
            return new Thread { Id = new Guid(id, 0, 0, new byte[8]), Title = id + " on " + day, CreatedOn = new DateTime(2026, 12, day) };
        }

        [Fact]
        public void InsertRangeInOrderPutsEachThreadAtItsPlaceInPlaceOfTheOneWithItsId()
        {
            var threads = new List<Thread> { ThreadOn(1, 9), ThreadOn(2, 5), ThreadOn(3, 1) };

            // The negated CompareTo sorts newest first. The new thread 3 (day 10) replaces the old
            // thread 3 (day 1) and goes to the front, thread 4 (day 7) goes between days 9 and 5,
            // and thread 5 (day 1) goes last. The expected order holds only if Thread equality
            // goes by Id and LastUpdate follows CreatedOn.
            threads.InsertRangeInOrder(new[] { ThreadOn(4, 7), ThreadOn(3, 10), ThreadOn(5, 1) }, t => t.LastUpdate, (d1, d2) => -d1.CompareTo(d2));

            Assert.Equal(new[] { "3 on 10", "1 on 9", "4 on 7", "2 on 5", "5 on 1" }, threads.Select(t => t.Title));
        }

        [Fact]
        public void AddUniqueAndRemoveUseTheGivenEquality()
        {
            var forums = new List<Forum> { new Forum { ShortName = "wpf" } };
            Func<Forum, Forum, bool> sameName = (a, b) => a.ShortName == b.ShortName;

            forums.AddUnique(new Forum { ShortName = "wpf" }, sameName);
            forums.AddUnique(new Forum { ShortName = "sqlxml" }, sameName);
            Assert.Equal(new[] { "wpf", "sqlxml" }, forums.Select(f => f.ShortName));

            forums.Remove(new Forum { ShortName = "wpf" }, sameName);
            Assert.Equal(new[] { "sqlxml" }, forums.Select(f => f.ShortName));
        }

        [Fact]
        public void AddUniqueWithoutEqualityUsesTheItemsOwnEquals()
        {
            var id = Guid.NewGuid();
            var forums = new List<Forum> { new Forum { Id = id } };

            // The count of 2 requires Forum's own Equals to treat an equal Id as equal, so only
            // the forum with a new Id is added.
            forums.AddUnique(new Forum { Id = id });
            forums.AddUnique(new Forum { Id = Guid.NewGuid() });

            Assert.Equal(2, forums.Count);
        }
    }
}
