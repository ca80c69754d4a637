/*
 * Extension helpers for non-generic collections: emptiness checks, wrap-around index stepping and
 * joining items into one string.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hive.Helpers
{
    public static class CollectionsHelper
    {
        public static bool IsNullOrEmpty(IEnumerable enumerable)
        {
            return enumerable == null || enumerable.IsEmpty();
        }

        public static bool IsEmpty(this IEnumerable enumerable)
        {
            // ICollection answers from Count. Any other sequence is probed by starting an
            // enumerator and taking one step, which runs a lazy sequence's code up to its first
            // item.
            return enumerable is ICollection collection ? collection.Count == 0 : !enumerable.GetEnumerator().MoveNext();
        }

        public static bool IsValidIndex(this ICollection collection, int index)
        {
            return index >= 0 && index < collection.Count;
        }

        public static int GetNextIndex(this ICollection collection, int index)
        {
            if (collection.IsEmpty()) return -1;
            // Wraps forward: with Count 3, index 2 gives 0 and index 0 gives 1, and any index past
            // the end also gives 0.
            return (index >= (collection.Count - 1)) ? 0 : (index + 1);
        }

        public static int GetPreviousIndex(this ICollection collection, int index)
        {
            if (collection.IsEmpty()) return -1;
            // Wraps backward: with Count 3, index 0 gives 2, and any negative index also gives the
            // last index.
            return (index <= 0) ? (collection.Count - 1) : (index - 1);
        }

        /// <summary>
        /// A call with no arguments binds to object.ToString, so this extension is reached only
        /// when arguments are passed.
        /// </summary>
        public static string ToString(this ICollection collection, string separator = ", ", string itemPrefix = "", string itemPostfix = "")
        {
            return ToFormatedString(collection, separator, itemPrefix, itemPostfix);
        }

        public static string ToFormatedString(ICollection collection, string separator = ", ", string itemPrefix = "", string itemPostfix = "")
        {
            int i = 0;

            string result = string.Empty;

            foreach (object obj in collection)
            {
                // The separator is added only while i is below Count - 1, so items a and b give
                // "a, b". An empty collection gives an empty string, and a null item throws at
                // obj.ToString().
                result += string.Format("{0}{1}{2}{3}",
                    itemPrefix, obj.ToString(), itemPostfix, i < (collection.Count - 1) ? separator : string.Empty);
                i++;
            }

            return result;
        }

        public static string ToFormatedString<T>(ICollection<T> collection, Func<T, string> formatter, string separator = ", ", string itemPrefix = "", string itemPostfix = "")
        {
            int i = 0;

            string result = string.Empty;

            foreach (T item in collection)
            {
                result += string.Format("{0}{1}{2}{3}",
                    itemPrefix, formatter(item), itemPostfix, i < (collection.Count - 1) ? separator : string.Empty);
                i++;
            }

            return result;
        }
    }
}
