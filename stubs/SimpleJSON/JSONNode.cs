// Stand-in for the SimpleJSON library: a JSON node tree read and written through System.Text.Json.
using System.Collections.Generic;
using System.Globalization;

namespace SimpleJSON {

	public class JSONNode {
		// What a missing key or index reads as: it compares equal to null.
		internal static readonly JSONNode missing = new JSONNode();

		public virtual JSONNode this[string key] { get { return missing; } set { } }
		public virtual JSONNode this[int index] { get { return missing; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual string Value { get { return ""; } set { } }
		public virtual IEnumerable<JSONNode> Children { get { yield break; } }
		public virtual IEnumerable<string> Keys { get { yield break; } }

		public virtual void Add(JSONNode item) { }
		public virtual void Add(string key, JSONNode item) { }

		public int AsInt {
			get {
				int i;
				if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
				// Text such as "2.7" gives 2 here, through AsFloat; SimpleJSON returns 0 for text
				// that is not an integer.
				return (int)AsFloat;
			}
		}

		public float AsFloat {
			get {
				float f;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
			}
		}

		public bool AsBool {
			get {
				bool b;
				// Non-bool text is true here only when it is a non-zero number; SimpleJSON calls
				// any non-empty text true.
				return bool.TryParse(Value, out b) ? b : AsFloat != 0f;
			}
		}

		public override string ToString() { return "null"; }

		static bool isNull(object o) { return o is null || ReferenceEquals(o, missing); }

		public static bool operator ==(JSONNode a, object b) { return ReferenceEquals(a, b) || isNull(a) && isNull(b); }
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode n) { return isNull(n) ? null : n.Value; }
		public static implicit operator JSONNode(int i) { return new JSONData(i); }
		public static implicit operator JSONNode(float f) { return new JSONData(f); }
		public static implicit operator JSONNode(bool b) { return new JSONData(b); }
	}
}
