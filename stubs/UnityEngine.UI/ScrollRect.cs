// Stand-in for UnityEngine.UI.ScrollRect (not the real Unity engine): a scroll event moves its content.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ScrollRect : Behaviour {
		public RectTransform content;

		public void OnScroll(PointerEventData data) {
			if (!isActiveAndEnabled || content == null) return;
			content.anchoredPosition = content.anchoredPosition + new Vector2(data.scrollDelta.x, -data.scrollDelta.y);
		}
	}
}
