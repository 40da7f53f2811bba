// Stand-in for Unity's AndroidJavaClass on a device stand-in: a static call answers the android_id,
// an id made once per run.
using System;

namespace UnityEngine {
	public class AndroidJavaClass : AndroidJavaObject {
		private static readonly string androidId = Guid.NewGuid().ToString("N").Substring(0, 16);

		public AndroidJavaClass(string className){
		}

		public T GetStatic<T>(string field){
			return (T)(object)new AndroidJavaObject();
		}

		public T CallStatic<T>(string method, params object[] args){
			return (T)(object)androidId;
		}
	}
}
