// Stand-in for Unity's Object: an object compares equal to null once destroyed.
#pragma warning disable CS0660, CS0661 // equality stays by reference
namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static void Destroy(Object target){
			target.MarkDestroyed();
		}

		public static void DontDestroyOnLoad(GameObject target){
			target.kept = true;
		}

		internal virtual void MarkDestroyed(){
			destroyed = true;
		}

		public static bool operator ==(Object a, Object b){
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}
	}
}
