/*
 * Moves a 3D list sideways in step with a scroll input and can return it and its panel to where
 * they started.
 */
using UnityEngine;

public class ScrollBox3D : MonoBehaviour {
	
	public Transform firstInList;
	public Transform lastInList;
	public RectTransform scrollPanel;
	
	Transform thisTransform;
	Vector3 initialPos;
	
	float fullDistance;
	
	Vector3 initialScrollPanelPos;
	/// <summary>
	/// Captures start positions and the span from firstInList to lastInList, so those must be
	/// placed before this object wakes.
	/// </summary>
	void Awake () {
		thisTransform = transform;
		initialPos = thisTransform.position;
		
		fullDistance = Vector3.Distance (lastInList.position, firstInList.position);
		
		initialScrollPanelPos = scrollPanel.position;
	}
	
	public void ResetScrollPos () {
		thisTransform.position = initialPos;
		scrollPanel.position = initialScrollPanelPos;
		BroadcastMessage ("OnDeselected"); // the item in front when the menu closed was left selected
	}

	public void ResetScrollPosOnCharacter () {
	}
	
	/// <summary>
	/// vec.x is a fraction of the span moved along negative local x: 0.5 with a 10 unit span shifts
	/// 5 units, further scaled by this transform's scale.
	/// </summary>
	public void Scrolled (Vector2 vec) {
		thisTransform.position = initialPos + thisTransform.TransformVector (1, 0, 0) * -vec.x * fullDistance;
	}
}
