/*
 * Fades an Image's alpha linearly over time seconds. EnableImage shows the image at its starting
 * alpha, 0 for a fade in or 1 for a fade out. FadeImage starts the clock that Update advances.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeUIImage : MonoBehaviour {

    public Image image;
    public float time;

    public bool isFadeIn;

    public Animation anim;

    /// <summary>
    /// A value of -1 means no fade is running.
    /// </summary>
    float fadeTime = -1;

    public void EnableImage()
    {
        fadeTime = -1;
        image.gameObject.SetActive(true);
        if (isFadeIn) {
            image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
        } else {
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
        }
    }

    public void FadeImage()
    {
        fadeTime = Time.time;
    }

    // Update is called once per frame
    void Update ()
    {
        if (fadeTime >= 0)
        {
            float a;
            if (isFadeIn) {
                a = (Time.time - fadeTime)/time;
            } else {
                a = 1 - (Time.time - fadeTime)/time;
            }
            image.color = new Color(image.color.r, image.color.g, image.color.b, a);
            if (a < 0 && !isFadeIn) {
                image.gameObject.SetActive(false);
                fadeTime = -1;
            } else if (a >= 0.8 && isFadeIn && anim) {
                anim.Play();
                fadeTime = -1;
            } else if (a >= 1 && isFadeIn) {
                fadeTime = -1;
            }
        }
	}
}
