/*
 * A menu item that turns mostly horizontal input into a horizontal scroll on the ScrollRect on its
 * own object, destroying the object if there is none.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollableMenuSelectionItem :MenuSelectionItem {
	
	private ScrollRect scrollRect;
	
	public float scrollScale = 1;
	
	// Use this for initialization
	void Start () {
		scrollRect = this.GetComponent<ScrollRect>();
		if (scrollRect == null) {
			Destroy(this.gameObject);
		}
	}

	public override bool ConsumeInput(Vector2 vec) {
		// Input is accepted only when |x| is at least twice |y|, so (1, 0.4) scrolls while (1,
		// 0.6) is passed on.
		if (Mathf.Abs(vec.x) >= Mathf.Abs(vec.y) * 2.0f) {
			PointerEventData p = new PointerEventData(EventSystem.current);
			p.scrollDelta = new Vector2(-vec.x * scrollScale, 0);
			scrollRect.OnScroll(p);
			return true;
		}
		return false;
	}
}
