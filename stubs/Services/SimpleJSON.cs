// Stand-in for SimpleJSON's JSONNode (a parsed JSON value), handing the parsing to LitJson. The
// static class JSON is the project's own (src/SimpleJSON/JSON.cs).
using System.Globalization;
using LitJson;

namespace SimpleJSON {

	public class JSONNode {
		/// <summary>Null for a key or index that is not there.</summary>
		readonly JsonData data;

		JSONNode(JsonData data) { this.data = data; }

		public static JSONNode Parse(string aJSON) {
			return new JSONNode(JsonMapper.ToObject(aJSON));
		}

		public JSONNode this[string aKey] {
			get { return new JSONNode(data != null && data.IsObject && data.ContainsKey(aKey) ? data[aKey] : null); }
		}

		/// <summary>An array's element, or an object's value in order.</summary>
		public JSONNode this[int aIndex] {
			get { return new JSONNode(aIndex >= 0 && aIndex < Count ? data[aIndex] : null); }
		}

		public int Count {
			get { return data != null && (data.IsArray || data.IsObject) ? data.Count : 0; }
		}

		/// <summary>The value read as a whole number; 0 when it is not one.</summary>
		public int AsInt {
			get {
				int v;
				return int.TryParse((string)this, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
		}

		/// <summary>A string's text, or any other value written as JSON; null when missing.</summary>
		public static explicit operator string(JSONNode d) {
			if (d == null || d.data == null) return null;
			return d.data.IsString ? (string)d.data : d.data.ToJson();
		}
	}
}
