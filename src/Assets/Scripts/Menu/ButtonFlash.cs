/*
 * Makes an Image blink between its starting colour and flashColor. Update times each phase against
 * Time.time, holding flashColor for flashOn seconds and the original colour for flashOff seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFlash : MonoBehaviour {
    private Color originalColor;

    public Color flashColor;

    public float flashOn = 0.16f;
    public float flashOff = 0.3f;

    private Image image;

    private float changeTime;

    private bool isFlashing = true;
    private bool isColor1;

	// Use this for initialization
	void Start () {
        image = GetComponent<Image>();
        originalColor = image.color;
	}

    public void StartFlashing()
    {
        isFlashing = true;
    }

    public void StopFlashing()
    {
        isFlashing = false;
    }

    
	// Update is called once per frame
	void Update () {
        if (!isFlashing)
        {
            return;
        }

        // isColor1 means the original colour is showing, so with the defaults the cycle is 0.16 s
        // of flash then 0.3 s of original.
        if ((isColor1 && Time.time - changeTime >= flashOff) ||
            (!isColor1 && Time.time - changeTime >= flashOn))
        {
            if (isColor1)
            {
                image.color = flashColor;
                isColor1 = false;
            }
            else
            {
                image.color = originalColor;
                isColor1 = true;
            }
            changeTime = Time.time;
        }
	
	}

    void OnEnable()
    {
        // Each enable restarts timing in the original-colour phase, so the first switch to
        // flashColor comes flashOff seconds later.
        isColor1 = true;
        changeTime = Time.time;
    }
}
