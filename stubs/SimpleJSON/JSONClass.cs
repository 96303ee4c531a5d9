// Stand-in for SimpleJSON's object node; keys keep their order.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON {

	public class JSONClass : JSONNode {
		OrderedDictionary<string, JSONNode> items = new OrderedDictionary<string, JSONNode>();

		public override JSONNode this[string key] {
			get {
				JSONNode n;
				// Missing keys give the shared missing node, where writes are lost; SimpleJSON's
				// lazy creator adds the key instead.
				return items.TryGetValue(key, out n) ? n : missing;
			}
			set { items[key] = value ?? missing; }
		}

		public override JSONNode this[int index] {
			get { return index >= 0 && index < items.Count ? items.GetAt(index).Value : missing; }
			set { items.SetAt(index, value ?? missing); }
		}

		public override int Count { get { return items.Count; } }
		public override IEnumerable<JSONNode> Children { get { return items.Values; } }
		public override IEnumerable<string> Keys { get { return items.Keys; } }

		public override void Add(string key, JSONNode item) { this[key] = item; }

		public override string ToString() {
			StringBuilder sb = new StringBuilder("{");
			foreach (KeyValuePair<string, JSONNode> kv in items) {
				if (sb.Length > 1) sb.Append(',');
				sb.Append(new JSONData(kv.Key).ToString()).Append(':').Append(kv.Value.ToString());
			}
			return sb.Append('}').ToString();
		}
	}
}
