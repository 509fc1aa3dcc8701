/*
 * Go shows 3, hides the unpause button and beeps. Update then lowers the count once per period,
 * and at zero it unpauses the game and deactivates itself.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {
	
	public GameController gc;
	public float period = 1.0f;
	public GameObject unPauseButton;
	public UnityEngine.UI.Text textObj;
	private int count;
	/// <summary>
	/// A negative value means no countdown is running.
	/// </summary>
	private float startTime = -1;
	
	void Start()
	{
		textObj.text = "3";
	}
	public void Go()
	{
		count = 3;
		textObj.text = "3";
		unPauseButton.SetActive(false);
		startTime = Time.time;
		SoundsManager.PlaySound(SoundType.BOOP, 0.4f);
	}
	
	void Update () {
		if(startTime < 0){
			return;
		}
		if(Time.time - startTime >= period){
			count--;
			if(count == 0){
				textObj.text = "3";
				startTime = -1;
				gc.Pause(false);
				gameObject.SetActive(false);
			}else{
				textObj.text = "" + count;
				startTime = Time.time;
				SoundsManager.PlaySound(SoundType.BOOP, 0.4f);
			}
		}
	}
}
