// A stand-in for the Unity engine's UI: an image's sprite and a text's string, drawn by the
// renderer's stand-in.
namespace UnityEngine.UI {

	public class Image : Component {
		Sprite current;

		public Sprite sprite {
			get { return current; }
			set { Engine.Show (gameObject.name, ref current, value, "sprite " + value?.name); }
		}
	}

	public class Text : Component {
		string current;

		public string text {
			get { return current; }
			set { Engine.Show (gameObject.name, ref current, value, "text " + value); }
		}
	}
}
