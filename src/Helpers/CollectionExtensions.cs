/*
 * Two list helpers that take a predicate instead of an item to look for.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyteno.Emaroo.Helpers
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Removes the first item that matches; false when none does.
        /// </summary>
        public static bool RemoveFirst<T>(this IList<T> list, Func<T, bool> predicate)
        {
            // The method returns right after RemoveAt, so the shifted indices never matter; any
            // later matches stay in the list.
            for (int index = 0; index < list.Count; index++)
            {
                if (predicate(list[index]))
                {
                    list.RemoveAt(index);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Another name for Any with the same predicate; an empty sequence gives false.
        /// </summary>
        public static bool Contains<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            return items.Any(predicate);
        }
    }
}
