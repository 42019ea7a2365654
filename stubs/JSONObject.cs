// Stand-in for Boomlagoon's JSON library (Boomlagoon.JSON.JSONObject); it hands the parsing on to
// System.Text.Json. GetString gives a string's text as it stands in the JSON, escapes and all.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public sealed class JSONObject
    {
        JsonElement root;

        public static JSONObject Parse(string jsonString)
        {
            return new JSONObject { root = JsonDocument.Parse(jsonString).RootElement };
        }

        public string GetString(string key)
        {
            string raw = root.GetProperty(key).GetRawText();
            return raw.Substring(1, raw.Length - 2);
        }
    }
}
