// Stand-in for Unity's Transform: a world position and a parent, nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 position;
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform newParent, bool worldPositionStays){
			if(parent != null){
				parent.children.Remove(this);
			}
			parent = newParent;
			if(parent != null){
				parent.children.Add(this);
			}
		}
	}
}
