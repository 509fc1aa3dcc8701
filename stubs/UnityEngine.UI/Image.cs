// Stand-in for UnityEngine.UI.Image (not the real Unity engine): colour and sprite state, draws nothing.
namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = Color.white;
		public Sprite sprite;
		public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
	}
}
