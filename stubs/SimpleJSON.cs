// Replacement for the SimpleJSON parser (no package registry serves it): the members the cross promo
// calls, with the parsing handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonDocument.Parse(json).RootElement.Clone());
    }

    public class JSONNode
    {
        readonly JsonElement? element;
        internal JSONNode(JsonElement? element) { this.element = element; }

        /// <summary>A missing key gives an empty node that reads as null and false.</summary>
        public JSONNode this[string key] =>
            new JSONNode(element is JsonElement e && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out JsonElement v) ? v : (JsonElement?)null);

        public bool AsBool => element is JsonElement e &&
            (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.String && bool.TryParse(e.GetString(), out bool b) && b);

        public static implicit operator string(JSONNode node) =>
            node?.element is JsonElement e && e.ValueKind != JsonValueKind.Null
                ? e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText() : null;
    }
}
