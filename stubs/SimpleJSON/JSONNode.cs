// Stand-in for SimpleJSON's JSONNode over a System.Text.Json element: as a string it is a string's
// value or a number's text; ToString is the JSON text, keeping a string's quotes.
using System.Text.Json;

namespace SimpleJSON {
	public class JSONNode {
		protected JsonElement element;

		public JSONNode(JsonElement element){
			this.element = element;
		}

		public JSONNode this[int index] {
			get { return new JSONNode(element[index]); }
		}

		public JSONNode this[string key] {
			get { return new JSONNode(element.GetProperty(key)); }
		}

		public int Count {
			get { return element.GetArrayLength(); }
		}

		public JSONArray AsArray {
			get { return element.ValueKind == JsonValueKind.Array ? new JSONArray(element) : null; }
		}

		public override string ToString(){
			return element.GetRawText();
		}

		public static implicit operator string(JSONNode node){
			return node.element.ValueKind == JsonValueKind.String ? node.element.GetString() : node.ToString();
		}
	}
}
