// Stand-in for Unity UI's Image: holds its tint, nothing is rendered.
namespace UnityEngine.UI {
	public class Image : Component {
		public Color color = Color.white;
	}
}
