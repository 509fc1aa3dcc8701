/*
 * Raycasts forward up to 1000 units each frame and treats a hit as selection. The first hit sends
 * OnSelected, then the model grows, is lifted above selectSpot and spins. A miss or a disable
 * restores the model and sends OnDeselected.
 */
using UnityEngine;

public class MenuItemPicker : MonoBehaviour {

	public Transform objectTransform;
	public Transform selectSpot;
	public float growTime;
	public float growSize;
	public float selectedHeight;

	Vector3 normSize;
	Vector3 selectedSize;
	float selectedTime;
	bool isSelected;

	Quaternion rot;
	Transform thisTransform;

	bool started;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
		normSize = objectTransform.localScale;
		selectedSize = objectTransform.localScale * growSize;
		rot = objectTransform.rotation;

		// Marks the rest pose as captured, so OnDisable never restores values that Start has not
		// yet set.
		started = true;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 fwd = thisTransform.TransformDirection(Vector3.forward);
        if (Physics.Raycast(thisTransform.position, fwd, 1000))
        {
			if(!isSelected) {
				selectedTime = Time.time;
				isSelected = true;
				// Sent with the default options, so a missing OnSelected receiver logs an error,
				// unlike OnDeselected.
				gameObject.SendMessage("OnSelected");
			}


			// Lerp clamps at 1: with growTime 0.2, the model is halfway to selectedSize 0.1 s
			// after selection.
			objectTransform.localScale = Vector3.Lerp(normSize, selectedSize, (Time.time - selectedTime) / growTime);
			Vector3 position = selectSpot.position;
			position.y+=selectedHeight;
			objectTransform.position = position;

			// Spins about 100 degrees per second around the model's own up axis.
			objectTransform.RotateAround(objectTransform.position, objectTransform.up, Time.deltaTime * 100);
        }
		else {
			if(isSelected) {
				objectTransform.localScale = normSize;
				isSelected = false;
				
				objectTransform.position = thisTransform.position;
				objectTransform.rotation = rot;

				gameObject.SendMessage("OnDeselected", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnDisable() {
		if(started) {
			objectTransform.localScale = normSize;
			isSelected = false;
			
			objectTransform.position = thisTransform.position;
			objectTransform.rotation = rot;
			
			gameObject.SendMessage("OnDeselected", SendMessageOptions.DontRequireReceiver);
		}
	}
}
