/*
 * Cycles a UI Image through one of two sprite lists at fps frames per second. The list is chosen
 * by the pressed flag that OnPressed and OnUnpressed set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedButton : MonoBehaviour {

    public int fps = 10;

    private Image image;
    public Sprite [] unpressedSprites;
    public Sprite [] pressedSprites;

    private bool isPressed = false;
    
    private int unpressedIndex = 0;
    private int pressedIndex = 0;
    private float nextFrameTime = 0;
    private float framePeriod = 0;

	// Use this for initialization
	void Start () {
        image = GetComponent<Image>();
        framePeriod = 1f / fps;
        nextFrameTime = Time.time + framePeriod;
	}
	
	// Update is called once per frame
	void Update () {
        if (image == null)
        {
            return;
        }

        // Each list keeps its own index, so switching state resumes that animation where it
        // stopped. The index advances before drawing, so a three-sprite list shows 1, 2, 0, 1. An
        // empty list leaves the sprite unchanged.
        if (Time.time > nextFrameTime)
        {
            if (isPressed)
            {
                if (pressedSprites.Length > 0)
                {
                    pressedIndex = (pressedIndex + 1) % pressedSprites.Length;
                    image.sprite = pressedSprites[pressedIndex];
                }
            }
            else
            {
                if (unpressedSprites.Length > 0)
                {
                    unpressedIndex = (unpressedIndex + 1) % unpressedSprites.Length;
                    image.sprite = unpressedSprites[unpressedIndex];
                }
            }

            // Measured from the current time, so a late frame pushes later ones back rather than
            // catching up.
            nextFrameTime = Time.time + framePeriod;
        }

	}

    public void OnPressed()
    {
        isPressed = true;
    }

    public void OnUnpressed()
    {
        isPressed = false;
    }
}
