/*
 * Moves XP granted through GrowXPBar into the player's total a few points per step, doubling each
 * chunk when GENETICIST is unlocked, and keeps the bar scaled to progress within the current
 * level. Each step compares the player level before and after, and a change fires the level-up
 * message and the unlock check.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBar : MonoBehaviour {
	private Image image;
	private float fullBarLength;

	public float timePerPoint;
	private float growTime = 0.15f;
	private int growXP = 0;
	Text text;

	public GameObject levelUpMessageObj;
	public string levelUpMessage;

	public GameObject doneXPMessageObj;
	public string doneXPMessage;

	private int lastXPLevel;

	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
		fullBarLength = image.rectTransform.rect.width;
	}
	
	// Update is called once per frame
	void Update () {
		if(growXP > 0 && (Time.time - growTime) > timePerPoint) {
			// Points owed since the last step, capped at what remains: with timePerPoint 0.05 and
			// 0.12 s elapsed, floor(2.4) = 2 points are added.
			int addXP = Mathf.Min(growXP, Mathf.FloorToInt((Time.time - growTime) / timePerPoint));
			int xp = GameData.IsCharacterUnlocked(CharacterType.GENETICIST) ? addXP * 2 : addXP;
			GameData.AddXP(xp);
			growXP = growXP - addXP;
			if(growXP < 0) {
				growXP = 0;
			}

			// The label counts down the undoubled points still pending, and " x2" marks the
			// doubling.
			text.text = "+" + growXP + " XP" + (GameData.IsCharacterUnlocked(CharacterType.GENETICIST) ? " x2" : string.Empty);

			if(GameData.GetPlayerXPLevel() !=  lastXPLevel) {
				if(levelUpMessageObj != null) {
					levelUpMessageObj.SendMessage(levelUpMessage);
				}

				LevelUp();
			}
			lastXPLevel = GameData.GetPlayerXPLevel();

			if(growXP == 0 && doneXPMessageObj != null) {
				doneXPMessageObj.SendMessage(doneXPMessage);
			}

			SoundsManager.PlaySound(SoundType.BOOP, 0.2f);

			growTime = Time.time;
		}

		// Fill is the fraction of the level completed: 200 needed with 50 remaining gives a scale
		// of 0.75, and zero needed collapses the bar to 0.
		image.rectTransform.localScale = new Vector3(GameData.GetXPNeeded() == 0 ? 0 : (GameData.GetXPNeeded() - GameData.GetXPRemaining()) / (float)GameData.GetXPNeeded(), 1.0f, 1.0f);  
	}

	public void GrowXPBar(int addXP, Text xpText) {
		growXP = addXP;
		growTime = Time.time;
		text = xpText;

		lastXPLevel = GameData.GetPlayerXPLevel();
	}

	void OnDisable() {
		// Grants all pending XP at once when disabled, so none is lost partway through the
		// animation.
		if(growXP > 0) {
			GameData.AddXP(GameData.IsCharacterUnlocked(CharacterType.GENETICIST) ? growXP * 2 : growXP);
			growXP = 0;
		}
	}

	void LevelUp() {
		GameData.CheckIfNewCharacterUnlocked();
	}
}
