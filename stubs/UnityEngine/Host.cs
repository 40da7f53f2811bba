// The host program's part (not Unity's API): the engine's frame loop, scene loads and key presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		/// <summary>Scene name to the code that builds it.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<string> Log = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string scene = "", pendingScene;
		private static int frame;

		public static void Press(KeyCode key){
			keys.Add(key);
		}

		/// <summary>
		/// A pending scene load, Awake then Start for what is new, the clock, Update on active
		/// behaviours, then the coroutines that are due.
		/// </summary>
		public static void Frame(float dt){
			frame++;
			if(pendingScene != null){
				foreach(GameObject o in objects.ToArray()){
					if(!o.Root().kept){
						Object.Destroy(o);
					}
				}
				scene = pendingScene;
				pendingScene = null;
				Scenes[scene]();
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			for(int i = 0; i < behaviours.Count; i++){
				// Awake and Start reach behaviours on inactive objects too; Unity holds both until
				// the object is first active.
				if(!behaviours[i].awoken){
					behaviours[i].awoken = true;
					Send(behaviours[i], "Awake");
				}
			}
			for(int i = 0; i < behaviours.Count; i++){
				if(!behaviours[i].started && !behaviours[i].destroyed){
					behaviours[i].started = true;
					Send(behaviours[i], "Start");
				}
			}
			Time.time += dt;
			foreach(MonoBehaviour b in behaviours.ToArray()){
				if(b.started && !b.destroyed && b.gameObject.activeSelf){
					Send(b, "Update");
				}
			}
			// Coroutines keep running on a deactivated object here; Unity stops them when the
			// object goes inactive.
			foreach(var c in coroutines.ToArray()){
				if(c.frame < frame && c.at <= Time.time){
					coroutines.Remove(c);
					Run(c.owner, c.routine);
				}
			}
			keys.Clear();
		}

		/// <summary>For tests.</summary>
		public static void Reset(){
			foreach(GameObject o in objects){
				Object.Destroy(o);
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			keys.Clear();
			Scenes.Clear();
			Log.Clear();
			PlayerPrefs.ints.Clear();
			Time.time = 0;
			scene = "";
			pendingScene = null;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo = null;
			ChartboostSDK.Chartboost.ready.Clear();
			AppLovin.ready.Clear();
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine){
			if(owner.destroyed || !routine.MoveNext()){
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			coroutines.Add((owner, routine, Time.time + (wait == null ? 0 : wait.seconds), frame));
		}

		internal static void Send(object target, string method, params object[] args){
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(info != null){
				info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}
}
