using UnityEngine;

public class TrophyItem : MonoBehaviour {

	public bool isCharacter;
	public CharacterType characterType;
	public UpgradeItemType itemType;
	public string trophyName;
	public string thingName;
}
