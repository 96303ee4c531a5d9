// Stand-in for SimpleJSON's array node.
using System.Collections.Generic;

namespace SimpleJSON {

	public class JSONArray : JSONNode {
		List<JSONNode> items = new List<JSONNode>();

		/// <summary>
		/// An index out of range reads as missing here, whereas SimpleJSON returns a lazy creator
		/// node.
		/// </summary>
		public override JSONNode this[int index] {
			get { return index >= 0 && index < items.Count ? items[index] : missing; }
			set {
				if (index >= 0 && index < items.Count) items[index] = value ?? missing;
				else Add(value);
			}
		}

		public override int Count { get { return items.Count; } }
		public override IEnumerable<JSONNode> Children { get { return items; } }

		public override void Add(JSONNode item) { items.Add(item ?? missing); }

		public override string ToString() {
			List<string> parts = new List<string>();
			foreach (JSONNode n in items) parts.Add(n.ToString());
			return "[" + string.Join(",", parts) + "]";
		}
	}
}
