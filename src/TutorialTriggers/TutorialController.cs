/*
 * Routes tutorial trigger types to on-screen prompts through a static reference set in Awake.
 * ShowGUI shows a TutorialGUI for showTime seconds or starts a shoot flasher, and HideGUI reverses
 * it. Both return silently before any controller has awoken and skip any slot left unassigned in
 * the inspector.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public TutorialGUI hopGUI;
	public TutorialGUI turnLeftGUI;
	public TutorialGUI turnRightGUI;

	public UIFlasher shootLeftFlasher;
	public UIFlasher shootUpFlasher;

	/// <summary>
	/// Holds the last instance whose Awake ran; with several controllers in a scene, only that one
	/// receives calls.
	/// </summary>
	private static TutorialController controller;

	/// <summary>
	/// Shared by both shoot flashers; showTime never reaches them, so only the TutorialGUI prompts
	/// get a timeout.
	/// </summary>
	private const float flasherPeriod = 0.5f;

	public static void ShowGUI(TutorialTriggerType tt, float showTime = 4.0f) {
		if (controller == null) {
			return;
		}
		// Any type without a case here, Clear included, has no effect.
		switch (tt) {
		case TutorialTriggerType.Hop:
			if (controller.hopGUI != null) {
				controller.hopGUI.Show(showTime);
			}
			break;
		case TutorialTriggerType.TurnLeft:
			if (controller.turnLeftGUI != null) {
				controller.turnLeftGUI.Show(showTime);
			}
			break;
		case TutorialTriggerType.TurnRight:
			if (controller.turnRightGUI != null) {
				controller.turnRightGUI.Show(showTime);
			}
			break;
		case TutorialTriggerType.ShootLeft:
			if (controller.shootLeftFlasher != null) {
				controller.shootLeftFlasher.StartFlashing(flasherPeriod);
			}
			break;
		case TutorialTriggerType.ShootUp:
			if (controller.shootUpFlasher != null) {
				controller.shootUpFlasher.StartFlashing(flasherPeriod);
			}
			break;
		}
	}

	public static void HideGUI(TutorialTriggerType tt) {
		if (controller == null) {
			return;
		}
		switch (tt) {
		case TutorialTriggerType.Hop:
			if (controller.hopGUI != null) {
				controller.hopGUI.Hide();
			}
			break;
		case TutorialTriggerType.TurnLeft:
			if (controller.turnLeftGUI != null) {
				controller.turnLeftGUI.Hide();
			}
			break;
		case TutorialTriggerType.TurnRight:
			if (controller.turnRightGUI != null) {
				controller.turnRightGUI.Hide();
			}
			break;
		case TutorialTriggerType.ShootLeft:
			if (controller.shootLeftFlasher != null) {
				controller.shootLeftFlasher.StopFlashing();
			}
			break;
		case TutorialTriggerType.ShootUp:
			if (controller.shootUpFlasher != null) {
				controller.shootUpFlasher.StopFlashing();
			}
			break;
		}
	}

	void Awake() {
		controller = this;
	}

}
