// Stand-in for Unity's AndroidJavaObject on a device stand-in: every call answers another Java object.
namespace UnityEngine {
	public class AndroidJavaObject {
		public T Call<T>(string method, params object[] args){
			return (T)(object)new AndroidJavaObject();
		}
	}
}
