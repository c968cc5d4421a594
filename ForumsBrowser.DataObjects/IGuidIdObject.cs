/*
 * Gives an object a Guid Id, which GuidAccessibleList uses for lookup by that value.
 */
using System;

namespace ForumsBrowser.DataObjects
{
    public interface IGuidIdObject
    {
        Guid Id { get; }
    }
}
