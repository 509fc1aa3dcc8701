using UnityEngine;
using UnityEngine.UI;

public class PlayerXPLevelText : MonoBehaviour {

	public bool doNewLine;
	Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// The text is rebuilt from scratch every frame so the appended level never accumulates.
		text.text = "LEVEL";
		if(doNewLine) {
			text.text += System.Environment.NewLine;
		} else {
			text.text += " ";
		}

		text.text += GameData.GetPlayerXPLevel();
	}
}
