// Stand-in for SimpleJSON's value node: a string, number or bool kept as text.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON {

	public class JSONData : JSONNode {
		string data;
		bool quoted;

		public JSONData(string s) { data = s; quoted = true; }
		public JSONData(int i) { data = i.ToString(CultureInfo.InvariantCulture); }
		public JSONData(float f) { data = f.ToString(CultureInfo.InvariantCulture); }
		public JSONData(bool b) { data = b ? "true" : "false"; }
		internal JSONData(string raw, bool quoted) { data = raw; this.quoted = quoted; }

		public override string Value { get { return data; } set { data = value; quoted = true; } }

		public override string ToString() {
			// Numbers and bools print bare here; SimpleJSON's JSONData quotes every value.
			if (!quoted) return data;
			return "\"" + JsonEncodedText.Encode(data, JavaScriptEncoder.UnsafeRelaxedJsonEscaping) + "\"";
		}
	}
}
