/*
 * Every frame, copies the current score into this Text and the top score, prefixed TOP, into
 * another.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour {
	public Text topScore;
	Text score;
	void Start () {
		score = GetComponent<Text>();
	}
	
	void Update () {
		score.text = "" + GameData.GetScore ();
		topScore.text = "TOP " + GameData.GetTopScore ();
	}
}
