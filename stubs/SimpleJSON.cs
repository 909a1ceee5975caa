// Stand-in for the SimpleJSON parser (not the original library), built on System.Text.Json:
// Parse, node["key"], node[i], AsArray and the string cast, numbers too.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal JsonElement e;
        public JSONNode this[string key] => new JSONNode { e = e.GetProperty(key) };
        public JSONNode this[int index] => new JSONNode { e = e[index] };
        public JSONArray AsArray => new JSONArray { e = e };
        public static explicit operator string(JSONNode n) => n.e.ValueKind == JsonValueKind.String ? n.e.GetString() : n.e.GetRawText();
    }

    public class JSONArray : JSONNode { }

    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode { e = JsonDocument.Parse(json).RootElement };
    }
}
