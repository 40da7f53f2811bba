// Stand-in for Unity's WWWForm: fields posted url-encoded.
using System.Collections.Generic;

namespace UnityEngine {
	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string field, string value){
			fields.Add(new KeyValuePair<string, string>(field, value));
		}

		public void AddField(string field, int value){
			AddField(field, value.ToString());
		}
	}
}
