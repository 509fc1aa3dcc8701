/*
 * Shows "+N" on the coin label, plays this object's animation, and can deactivate the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusCoins : MonoBehaviour {
	public Text coinsText;

	public void Play(int numCoins) {
		coinsText.text ="+" + numCoins;

		GetComponent<Animation>().Play();
	}

	public void Disable() {
		gameObject.SetActive(false);
	}
}
