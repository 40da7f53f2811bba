// Stand-in for Unity's GameObject: components, activity, lookup by name and messages.
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		internal bool kept;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public void SetActive(bool value){
			// Only the flag changes here; Unity also runs OnEnable or OnDisable.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.owner = this;
			components.Add(component);
			if(component is MonoBehaviour behaviour){
				// Awake waits for the next Host.Frame here, while Unity calls it inside
				// AddComponent on an active object.
				Host.behaviours.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>(){
			foreach(Component component in components){
				if(component is T found){
					return found;
				}
			}
			return default(T);
		}

		public static GameObject Find(string name){
			return Host.objects.Find(o => o != null && o.activeSelf && o.name == name);
		}

		public void SendMessage(string method, object value){
			foreach(Component component in components.ToArray()){
				Host.Send(component, method, value);
			}
		}

		internal GameObject Root(){
			Transform root = transform;
			while(root.parent != null){
				root = root.parent;
			}
			return root.owner;
		}

		internal override void MarkDestroyed(){
			base.MarkDestroyed();
			foreach(Component component in components){
				component.destroyed = true;
			}
			foreach(Transform child in transform.children){
				child.owner.MarkDestroyed();
			}
		}
	}
}
