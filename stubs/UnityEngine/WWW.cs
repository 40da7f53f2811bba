// Stand-in for Unity's WWW: a real HTTP POST of the form, done when constructed.
using System;
using System.Net.Http;

namespace UnityEngine {
	public class WWW {
		private static HttpClient client = new HttpClient();
		public string text, error;

		public WWW(string url, WWWForm form){
			try {
				HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if(!response.IsSuccessStatusCode){
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch(Exception e){
				error = e.GetBaseException().Message;
			}
		}
	}
}
