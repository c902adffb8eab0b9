using System;
using System.Collections.Generic;


using System;
namespace System.Collections.Generic
{
    /// <summary>
    /// Runs eagerly, unlike a LINQ query. An exception thrown by the action stops the loop and
    /// leaves later items unprocessed.
    /// </summary>
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Lets the action process the thing repeated on the collection.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ie">The collection.</param>
        /// <param name="action">The action to do to every member of the collection.</param>
        public static void ForEach<T>(this IEnumerable<T> ie, Action<T> action)
        {
            // The sequence is enumerated once, and items are passed to the action in the order the
            // enumerator yields them.
            foreach (var i in ie)
            {
                action(i);
            }
        }
    }
}
