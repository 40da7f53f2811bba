// Stand-in for Unity's CircleCollider2D: no physics runs, only the enabled flag.
namespace UnityEngine {
	public class CircleCollider2D : Component {
		public bool enabled = true;
	}
}
