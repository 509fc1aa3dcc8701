/*
 * Lets a gamepad navigate the MenuSelectionItem children. Every frame, confirm sends a submit
 * event to the highlighted item, back sends one to backButton, and stick or D-pad direction moves
 * the highlight. A move first follows the selected item's hints for that direction. Otherwise it
 * picks the nearest active item within 30 degrees. isPressed limits movement to one step per push.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class MenuControllerSupport : MonoBehaviour {

    public MenuSelectionItem firstMenuItem;
    public MenuSelectionItem backButton;

    private MenuSelectionItem selectedMenuItem;
    /// <summary>
    /// This is the widest angle, in degrees, between the input direction and an item's offset for
    /// that item to count as lying in that direction.
    /// </summary>
    private const float maxAngleDiff = 30;
    private bool isPressed = false;
    /// <summary>
    /// Input counts once either axis reaches this magnitude.
    /// </summary>
    private const float inputThreshold = 0.1f;

	// Use this for initialization
	void OnEnable () {
        MenuSelectionItem[] menuItems = GetComponentsInChildren<MenuSelectionItem>();
        foreach(MenuSelectionItem item in menuItems)
        {
            item.UnHighlight();
        }
        // With no device attached nothing is highlighted until the first move.
        if (InControl.InputManager.ActiveDevice.IsAttached && firstMenuItem != null)
        {
            selectedMenuItem = firstMenuItem;
            selectedMenuItem.Highlight();
        }
	}

    private void ProcessControllerInput()
    {
        var inputDevice = InControl.InputManager.ActiveDevice;
        
        if (inputDevice.Action1.WasPressed)
        {
            if (selectedMenuItem != null)
            {
                PointerEventData pointerData = new PointerEventData(EventSystem.current);
                    
                ExecuteEvents.Execute(selectedMenuItem.gameObject, pointerData, ExecuteEvents.submitHandler);	
				
                // If the submitted item has a counterpart, that counterpart becomes the selection
                // and is highlighted.
                if (selectedMenuItem.counterpart != null)
                {
                    selectedMenuItem = selectedMenuItem.counterpart;
                    selectedMenuItem.Highlight();
                }
            }
        }
        else if (inputDevice.Action2.WasPressed)
        {
            if (backButton != null)
            {
                PointerEventData pointerData = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(backButton.gameObject, pointerData, ExecuteEvents.submitHandler);
            }
        }
        
        // Both sticks and the D-pad are summed into one direction, with the D-pad at half weight;
        // for example, D-pad right alone gives (0.5, 0).
        Vector2 remapped = inputDevice.LeftStick.Vector + inputDevice.RightStick.Vector + inputDevice.DPad.Vector * 0.5f;
        
        // if nothing, return
        if(Mathf.Abs(remapped.x) < inputThreshold && Mathf.Abs(remapped.y) < inputThreshold)
        {
            if(remapped.magnitude != 0)
            {
                Debug.Log (remapped.x + ", " + remapped.y);   
            }
            isPressed = false;
            return;
        }
        // give selected menu item first chance to consume the input
        if (selectedMenuItem != null && selectedMenuItem.ConsumeInput(remapped))
        {
            return;
        }

        // Releasing any stick or the D-pad clears isPressed, so the next push moves again without
        // first returning to the dead zone.
        if (inputDevice.LeftStick.WasReleased || inputDevice.RightStick.WasReleased || inputDevice.DPad.WasReleased)
        {
            isPressed = false;
        }

        // prevent fast repeat of move
        if (isPressed)
        {
            return;
        }

        Interact(remapped);
        isPressed = true;
    }

    private void Interact(Vector2 dir)
    {

        // Items are gathered on each move, so ones activated since OnEnable are included.
        MenuSelectionItem[] menuItems = GetComponentsInChildren<MenuSelectionItem>();

        if (menuItems.Length == 0)
        {
            return;
        }

        if (selectedMenuItem == null)
        {
            // none selected - use first item
            if (firstMenuItem != null)
            {
                selectedMenuItem = firstMenuItem;
            }
            else
            {
                selectedMenuItem = menuItems[0];
            }
        }
        else
        {
            MenuSelectionItem newSelection = null;

            List<MenuSelectionItem> values = null;

            // The dominant axis picks the hint list; for example, (0.6, -0.8) uses bottomHints.
            if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
            {
                if (dir.x < 0)
                {
                    values = selectedMenuItem.leftHints;
                }
                else
                {
                    values = selectedMenuItem.rightHints;
                }
            }
            else
            {
                if (dir.y < 0)
                {
                    values = selectedMenuItem.bottomHints;
                }
                else
                {
                    values = selectedMenuItem.topHints;

                }
            }

            if (values != null)
            {
                // The first hint that is active and enabled wins, so list order sets preference.
                foreach (MenuSelectionItem hint in values)
                {
                    if (hint.isActiveAndEnabled)
                    {
                        newSelection = hint;
                        break;
                    }
                }
            }

            // determine next selectedMenuItem if necessary
            MenuSelectionItem rememberItem = null;

            if (newSelection != null)
            {
                rememberItem = newSelection;
            }
            else
            {
                // no hint - calculate the nearest menu item
                Vector2 selectedXY = (Vector2)selectedMenuItem.transform.position;

                // This starting distance caps the search, so items 1000 or more units away are
                // never chosen.
                float closestDist = 1000;

                foreach (MenuSelectionItem item in menuItems)
                {
                    if (item == selectedMenuItem)
                        continue;

                    if (!item.isActiveAndEnabled)
                        continue;

                    Vector2 itemXY = new Vector2(item.transform.position.x, item.transform.position.y);

                    Vector2 diff = itemXY - selectedXY;


                    // Vector2.Angle gives 0 to 180 degrees, so this keeps items within 30 degrees
                    // either side of dir.
                    float angleDiff = Mathf.Abs(Vector2.Angle(dir, diff));

                    if (angleDiff < maxAngleDiff && diff.magnitude < closestDist)
                    {
                        rememberItem = item;
                        closestDist = diff.magnitude;
                    }
                }

            }

            // With no hint and no item in that direction, the selection stays where it is.
            if (rememberItem != null)
            {
                selectedMenuItem = rememberItem;
            }
        }

        // highlight the selected item, unhighlight the rest

        foreach (MenuSelectionItem item in menuItems)
        {

            if (item == selectedMenuItem)
            {
                item.Highlight();
            }
            else
            {
                item.UnHighlight();
            }

        }

    }

    // Update is called once per frame
    void Update () {

        ProcessControllerInput();

	}
}
