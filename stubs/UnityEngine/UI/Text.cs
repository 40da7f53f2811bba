// Stand-in for Unity UI's Text: holds its text, nothing is rendered.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
