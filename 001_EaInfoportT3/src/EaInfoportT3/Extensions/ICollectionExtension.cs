/*
 * Extension helpers: a null-or-empty test for non-generic collections, and a lazy enumeration of
 * every start index of a substring.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EaInfoportT3.Extensions
{
    public static class ICollectionExtension
    {
        public static bool IsNullOrEmpty(this ICollection collection) => collection == null || collection.Count == 0;

        public static IEnumerable<int> AllIndexesOf(this string str, string searchstring)
        {
            if (string.IsNullOrEmpty(searchstring))
            {
                yield break;
            }
            int minIndex = str.IndexOf(searchstring);
            while (minIndex != -1)
            {
                yield return minIndex;
                // The search resumes past the end of the match, so overlapping hits are skipped:
                // "aaa" searched for "aa" yields only 0.
                minIndex = str.IndexOf(searchstring, minIndex + searchstring.Length);
            }
        }
    }
}
