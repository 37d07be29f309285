// Stand-in for the insurer's back end: reads the JSON bodies the app sends. Keys are matched without regard to case
// (the app's Newtonsoft names, or camelCased C# names if a client used System.Text.Json), ids may come as numbers
// or strings, and a body may be a JSON string that holds the JSON (Refit's Serialized string bodies).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace DorvoRix.Server
{
    public class Body
    {
        public JsonObject Json { get; }

        public Body(JsonObject json)
        {
            Json = json ?? new JsonObject();
        }

        /// <summary>The request's JSON object (a GET's body too); an empty object if there is none.</summary>
        public static async Task<Body> ReadAsync(HttpRequest request)
        {
            using var reader = new StreamReader(request.Body);
            var text = await reader.ReadToEndAsync();
            return new Body(Parse(text));
        }

        public static JsonObject Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            try
            {
                var node = JsonNode.Parse(text);
                // A JSON string literal holding JSON: unwrap it.
                if (node is JsonValue value && value.TryGetValue<string>(out var inner))
                    node = JsonNode.Parse(inner);
                return node as JsonObject;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public bool IsEmpty => Json.Count == 0;

        public JsonNode Node(params string[] names)
        {
            foreach (var name in names)
            {
                var hit = Json.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
                if (hit.Key != null && hit.Value != null) return hit.Value;
            }
            return null;
        }

        public string Str(params string[] names)
        {
            var node = Node(names);
            if (node is JsonValue v)
            {
                if (v.TryGetValue<string>(out var s)) return s;
                return v.ToJsonString();
            }
            return node?.ToJsonString();
        }

        public int Int(params string[] names)
        {
            var node = Node(names);
            if (node is JsonValue v)
            {
                if (v.TryGetValue<int>(out var i)) return i;
                if (v.TryGetValue<string>(out var s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            }
            return 0;
        }

        public bool Bool(params string[] names)
        {
            var node = Node(names);
            if (node is JsonValue v)
            {
                if (v.TryGetValue<bool>(out var b)) return b;
                if (v.TryGetValue<string>(out var s)) return string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        public Body Obj(params string[] names)
        {
            var node = Node(names);
            if (node is JsonObject o) return new Body(o);
            if (node is JsonValue v && v.TryGetValue<string>(out var s)) return new Body(Parse(s));
            return new Body(null);
        }
    }
}
