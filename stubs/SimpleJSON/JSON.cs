// Stand-in for SimpleJSON's parser: System.Text.Json reads the text, the result is a JSONNode tree.
using System.Text.Json;

namespace SimpleJSON {

	public static class JSON {
		public static JSONNode Parse(string text) {
			using (JsonDocument doc = JsonDocument.Parse(text)) {
				return build(doc.RootElement);
			}
		}

		static JSONNode build(JsonElement e) {
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				JSONClass obj = new JSONClass();
				foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = build(p.Value);
				return obj;
			case JsonValueKind.Array:
				JSONArray arr = new JSONArray();
				foreach (JsonElement item in e.EnumerateArray()) arr.Add(build(item));
				return arr;
			case JsonValueKind.String:
				return new JSONData(e.GetString());
			case JsonValueKind.Null:
				return JSONNode.missing;
			default:
				return new JSONData(e.GetRawText(), false);
			}
		}
	}
}
