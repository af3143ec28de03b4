using System;
using System.Collections.Generic;

namespace EaInfoportT3.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        /// Splits "key=value" pairs separated by separator (a connection string, a form body, EA
        /// notes) into a dictionary whose keys ignore case. A pair splits at its first '='; empty
        /// pairs are skipped, a pair without '=' gets an empty value and a later key replaces an
        /// earlier one.
        /// </summary>
        public static Dictionary<string, string> SplitToDictionary(this string text, char separator)
        {
            var dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in (text ?? string.Empty).Split(separator, StringSplitOptions.RemoveEmptyEntries))
            {
                var index = pair.IndexOf('=');
                var key = (index < 0 ? pair : pair.Substring(0, index)).Trim();
                if (key.Length > 0)
                {
                    dictionary[key] = index < 0 ? string.Empty : pair.Substring(index + 1).Trim();
                }
            }

            return dictionary;
        }
    }
}
