// Stand-in for SimpleJSON's JSON, handing on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON {
	public static class JSON {
		public static JSONNode Parse(string text){
			return new JSONNode(JsonDocument.Parse(text).RootElement);
		}
	}
}
