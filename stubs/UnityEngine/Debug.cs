// Stand-in for Unity's Debug: writes to the console and to Host.Log.
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message){
			lock(Host.Log){
				Host.Log.Add(message.ToString());
			}
			Console.WriteLine(message);
		}

		public static void LogError(object message){
			Log("Error: " + message);
		}
	}
}
