// Stand-in for Unity UI's Button: its image is the Image on the same object.
namespace UnityEngine.UI {
	public class Button : Component {
		public Image image {
			get { return GetComponent<Image>(); }
		}
	}
}
