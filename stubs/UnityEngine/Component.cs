// Stand-in for Unity's Component: reaching the object of a destroyed component throws, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject {
			get {
				if(destroyed){
					throw new InvalidOperationException("The object of type " + GetType().Name + " has been destroyed.");
				}
				return owner;
			}
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Inactive children are collected too, unlike Unity, whose default leaves out components
		/// on inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>(){
			List<T> found = new List<T>(gameObject.components.OfType<T>());
			foreach(Transform child in transform.children){
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}
}
