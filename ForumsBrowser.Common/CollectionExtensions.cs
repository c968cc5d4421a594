/*
 * Extension methods that add an item only when no equal item is present, under a given equality or
 * the default one, and that remove every item matching one. They also merge items into an already
 * sorted list, with each new item taking the place of the equal item already in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ForumsBrowser.Common
{
    public static class CollectionExtensions
    {
        public static void AddUnique<T>(this ICollection<T> collection, T item)
        {
            // object.Equals gives true for the same reference and false when only one side is
            // null. Otherwise it calls the item's own Equals, so without an override this is
            // reference equality.
            collection.AddUnique(item, (a, b) => Equals(a, b));
        }

        public static void AddUnique<T>(this ICollection<T> collection, T item, Func<T, T, bool> equality)
        {
            // This is a linear scan, with one equality test per existing item. An item that equals
            // one already present is dropped without notice.
            if (!collection.Any(existing => equality(existing, item)))
            {
                collection.Add(item);
            }
        }

        public static void Remove<T>(this ICollection<T> collection, T item, Func<T, T, bool> equality)
        {
            // ToList copies the matches first, because removing from a List while Where is still
            // enumerating it would throw.
            foreach (var existing in collection.Where(existing => equality(existing, item)).ToList())
            {
                collection.Remove(existing);
            }
        }

        // Puts each item at its place in the list's order, in place of the equal item that is already there.
        public static void InsertRangeInOrder<T, TKey>(this IList<T> list, IEnumerable<T> items, Func<T, TKey> key, Comparison<TKey> comparison)
        {
            foreach (var item in items)
            {
                // This is the instance Remove, so it compares with T's own Equals and not with the
                // key. It drops only the first equal item, and does nothing when no item is equal.
                list.Remove(item);
                var index = 0;
                // The loop stops at the first item whose key sorts after the new one, so a new
                // item with an equal key lands after the existing ones.
                while (index < list.Count && comparison(key(list[index]), key(item)) <= 0)
                {
                    index++;
                }
                list.Insert(index, item);
            }
        }
    }
}
