// Stand-in for the JSON helpers of the Prime31 plugins: Json.encode writes any object (public fields and
// properties, dictionaries, lists) as JSON, JsonFormatter.prettyPrint indents JSON text, and the string extension
// dictionaryFromJson reads a JSON object into the same shapes as Facebook.MiniJSON (whole numbers long).
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
    public static class Json
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string encode(object obj)
        {
            return obj == null ? "null" : JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
    }

    public static class JsonFormatter
    {
        /// <summary>The same JSON, indented; null when the input is not JSON.</summary>
        public static string prettyPrint(string input)
        {
            if (input == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(input))
                    return JsonSerializer.Serialize(doc.RootElement, new JsonSerializerOptions { WriteIndented = true });
            }
            catch (JsonException) { return null; }
        }
    }

    public static class JsonExtensions
    {
        public static Dictionary<string, object> dictionaryFromJson(this string json)
        {
            return Facebook.MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        }
    }
}
