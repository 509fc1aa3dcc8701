/*
 * When the player enters, shows the prompt for this trigger's type and hides all others, or hides
 * every prompt for Clear. It then destroys itself, so it fires once.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {
	
	public TutorialTriggerType triggerType;
	
	void OnTriggerEnter(Collider other) {
		MainPlayer mp = other.gameObject.GetComponent<MainPlayer>();
		if (mp == null) {
			return;
		}
		
		for (TutorialTriggerType tt = 0; tt < TutorialTriggerType.NumTriggerTypes; tt++) {
			if (tt == triggerType && triggerType != TutorialTriggerType.Clear) {
				TutorialController.ShowGUI(tt, 4.0f);
			}
			else {
				TutorialController.HideGUI(tt);
			}
		}
		
		
		Destroy(this.gameObject);
	}
}
