/*
 * Shows the coin total from GameData in a UI Text. When GetCoins is called, it instead counts up
 * from the old total to the new one over about getCoinTime seconds, with a repeating coin sound.
 */
using UnityEngine;

public class CoinText : MonoBehaviour {

    public PlusCoins plusCoins;

    public AudioClip coinSound;

    public int getCoinTime = 2;

    public float soundFrequency = 0.5f;

    private UnityEngine.UI.Text coinText;

    private bool gettingCoins = false;

    float period = 0.025f;

    private int originalNum;
    private int coinsToAdd;
    private int increment = 1;
    private int count;

    private float frameTime;
    private float soundTime = -1f;
   
	// Use this for initialization
	void Start () {
        coinText = GetComponent<UnityEngine.UI.Text>();
	}
	
	
	// Update is called once per frame
	void Update () {

        if (!gettingCoins)
        {
            coinText.text = "" + GameData.GetNumCoins();
        }
	    else if ((Time.time - frameTime > period))
        {
            count += increment;
            frameTime = Time.time;
            
            // The count is clamped so a large increment never overshoots the target, and reaching
            // the target ends the count-up.
            if (count >= originalNum + coinsToAdd)
            {
                gettingCoins = false;
                count = originalNum + coinsToAdd;
            }

            // change text and play sound
            coinText.text = "" + count;

            if (gettingCoins && soundTime > 0 && Time.time - soundTime > soundFrequency)
            {
                this.GetComponent<AudioSource>().PlayOneShot(coinSound, 0.7f);
                soundTime = Time.time;
            }
        }

	}

    void FixedUpdate()
    {

    }

    public void GetCoins(int curCoins, int getCoins)
    {

        this.GetComponent<AudioSource>().PlayOneShot(coinSound, 0.7f);
        gettingCoins = true;

        originalNum = curCoins;
        coinsToAdd = getCoins;
        count = originalNum;

        frameTime = soundTime = Time.time;

        // With getCoinTime 2 and 20 coins, a step comes every 0.1 s and the increment is 20/120 =
        // 0 by integer division, which is raised to 1 below. With 600 coins the period is about
        // 0.0033 s and the increment is 5, so the count moves 5 per frame.
        period = (float)getCoinTime/getCoins;
        increment = getCoins/(getCoinTime * 60);
        
        if (increment <= 0)
        {
            // add a single coin 
            increment = 1;
        }

        if (plusCoins) {
            plusCoins.gameObject.SetActive(true);
            plusCoins.Play(getCoins);
        }
    }
}
