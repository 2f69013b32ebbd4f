/*
 * Dictionary lookups that return a caller-supplied fallback when the key is absent, using a
 * ContainsKey check and then the indexer.
 */
using System;
using System.Collections.Generic;

namespace PrireVik.Engine.Standalone.Extentions
{
    public static class DictionaryExtensions
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key,
            TValue defaultValue)
        {
            if(!dictionary.ContainsKey(key))
                return defaultValue;

            return dictionary[key];
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key,
            Func<TValue> defaultValueGenerator)
        {
            // The generator runs only on a miss, so a costly default is not built for keys that
            // are present.
            if (!dictionary.ContainsKey(key))
                return defaultValueGenerator();

            return dictionary[key];
        }

    }
}
