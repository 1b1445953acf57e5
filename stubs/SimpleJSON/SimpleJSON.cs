// Replacement for SimpleJSON, which no registry serves: the members PluginManager uses, with the parsing
// handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonSerializer.Deserialize<JsonElement>(json));
    }

    public class JSONNode
    {
        // default(JsonElement), of kind Undefined, stands for a missing key.
        protected readonly JsonElement value;

        internal JSONNode(JsonElement value)
        {
            this.value = value;
        }

        public JSONNode this[string key] => new JSONNode(Find(key, out JsonElement found) ? found : default);

        public JSONNode this[int index] => new JSONNode(value[index]);

        public JSONClass AsObject => new JSONClass(value);

        public JSONArray AsArray => new JSONArray(value);

        public int AsInt => int.TryParse((string)this, out int number) ? number : 0;

        // The node as JSON text: a string keeps its quotes; "" for a missing key.
        public override string ToString() => value.ValueKind == JsonValueKind.Undefined ? "" : value.GetRawText();

        // The plain value: a string without its quotes, "" for a missing key.
        public static implicit operator string(JSONNode node) =>
            node.value.ValueKind == JsonValueKind.String ? node.value.GetString() : node.ToString();

        protected bool Find(string key, out JsonElement found)
        {
            found = default;
            return value.ValueKind == JsonValueKind.Object && value.TryGetProperty(key, out found);
        }
    }

    public class JSONClass : JSONNode
    {
        internal JSONClass(JsonElement value) : base(value) { }

        public bool ContainKey(string key) => Find(key, out _);
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement value) : base(value) { }

        public int Count => value.GetArrayLength();
    }
}
