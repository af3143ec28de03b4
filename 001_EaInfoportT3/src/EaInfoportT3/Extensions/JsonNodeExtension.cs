using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace EaInfoportT3.Extensions
{
    /// <summary>
    /// Reading of the seed JSON files: a child by name, the items of an array, a node as an object.
    /// </summary>
    public static class JsonNodeExtension
    {
        public static JsonNode SelectToken(this JsonNode node, string name) => node[name];

        public static IEnumerator<JsonNode> GetEnumerator(this JsonNode node) => node.AsArray().GetEnumerator();

        public static T ToObject<T>(this JsonNode node) => node.Deserialize<T>(JsonDefaults.Default);
    }
}
