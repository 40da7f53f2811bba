// Stand-in for SimpleJSON's JSONArray.
using System.Text.Json;

namespace SimpleJSON {
	public class JSONArray : JSONNode {
		public JSONArray(JsonElement element) : base(element){
		}
	}
}
