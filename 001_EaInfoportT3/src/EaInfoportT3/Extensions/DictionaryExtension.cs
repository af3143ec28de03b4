using System;
using System.Collections.Generic;
using System.Linq;

namespace EaInfoportT3.Extensions
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// The value under key, or defaultValue when the key is absent.
        /// </summary>
        public static TValue GetValueOrDefaultInfoport<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// The value under key converted to the type of defaultValue, or defaultValue when the key
        /// is absent. A null value gives the type's default.
        /// </summary>
        public static T GetValueOrDefaultInfoport<T>(this IDictionary<string, object> dictionary, string key, T defaultValue)
        {
            if (!dictionary.TryGetValue(key, out var value))
            {
                return defaultValue;
            }

            if (value is T typed)
            {
                return typed;
            }

            if (value == null)
            {
                return default;
            }

            return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }
    
        /// <summary>
        /// Sets the value of a key the dictionary already holds; other keys are left out.
        /// </summary>
        public static void SetValueIfExist(this IDictionary<string, string> dictionary, string key, string value)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary[key] = value;
            }
        }

        /// <summary>
        /// The ';'-separated key=value form SplitToDictionary reads; a key with no value stands alone.
        /// </summary>
        public static string DictionaryToString(this IDictionary<string, string> dictionary)
        {
            return string.Concat(dictionary.Select(p => (string.IsNullOrEmpty(p.Value) ? p.Key : p.Key + "=" + p.Value) + ";"));
        }
    }
}
