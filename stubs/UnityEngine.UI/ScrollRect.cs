// Stand-in for UnityEngine.UI.ScrollRect (not the real Unity engine): a scroll event moves its content within the content's size and reports the normalized position.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class ScrollRect : Behaviour {
		public RectTransform content;
		public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();

		public Vector2 normalizedPosition => new Vector2(-content.anchoredPosition.x / content.sizeDelta.x, 1f - content.anchoredPosition.y / content.sizeDelta.y);

		public void OnScroll(PointerEventData data) {
			if (!isActiveAndEnabled || content == null) return;
			Vector2 p = content.anchoredPosition + new Vector2(data.scrollDelta.x, -data.scrollDelta.y), size = content.sizeDelta;
			content.anchoredPosition = new Vector2(Mathf.Clamp(p.x, -size.x, 0f), Mathf.Clamp(p.y, 0f, size.y));
			onValueChanged.Invoke(normalizedPosition);
		}
	}
}
