/*
 * A List that can also be indexed by Guid, matching the Id each element exposes through
 * IGuidIdObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ForumsBrowser.DataObjects
{
    [Serializable()]
    public class GuidAccessibleList<T> : List<T> where T : IGuidIdObject
    {
        /// <summary>
        /// Scans the list in order and returns the first element whose Id matches, or default(T)
        /// when none does, so class types give null.
        /// </summary>
        public T this[Guid index]
        {
            get
            {
                return this.Where(i => i.Id == index).FirstOrDefault();
            }
        }
    }
}
