using UnityEngine;

public class HeartScript : MonoBehaviour
{
    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;
    public GameObject heart4;
    public GameObject heart5;

    public Animation bloodAnim;

    private int lastHealth = 4;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        int newVal = GameData.playerHealth;

        if(newVal >= 1){
            heart1.SetActive(true);
        } else {
            heart1.SetActive(false);
        }
        if(newVal >= 2){
            heart2.SetActive(true);
        } else {
            heart2.SetActive(false);
        }
        if(newVal >= 3){
            heart3.SetActive(true);
        } else {
            heart3.SetActive(false);
        }
        if(newVal >= 4){
            heart4.SetActive(true);
        } else {
            heart4.SetActive(false);
        }
        if(newVal >= 5){
            heart5.SetActive(true);
        } else {
            heart5.SetActive(false);
        }

        if(lastHealth != newVal && newVal > 0 && newVal < 5){
            bloodAnim.Play();
        }

        lastHealth = newVal;

	}

    void OnEnable() {
        lastHealth = GameData.playerHealth;
    }
}
