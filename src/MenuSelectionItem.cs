/*
 * Base for a selectable menu entry. It switches itself off on listed platforms and shows selection
 * either through a dedicated highlight object or by tinting its first child Image, pausing any
 * ButtonFlash while highlighted. The neighbour hint lists and counterpart are only stored here.
 * Subclasses can override the three virtual methods.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuSelectionItem : MonoBehaviour {
	
	public GameObject highlightObject;
	public MenuSelectionItem counterpart;
	public bool highlightable = true;
	public List<Platform> unsupportedPlatforms;

	public List<MenuSelectionItem> leftHints;
	public List<MenuSelectionItem> rightHints;
	public List<MenuSelectionItem> topHints;
	public List<MenuSelectionItem> bottomHints;

	/// <summary>
	/// Checked on every enable, so the item stays off on any platform in unsupportedPlatforms.
	/// </summary>
	void OnEnable () {
		if (unsupportedPlatforms.Contains (GameData.platform)) {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Non-highlightable items ignore both Highlight and UnHighlight. GetComponentInChildren also
	/// searches this object itself, so an Image on the item is tinted before any child's.
	/// </summary>
	public virtual void Highlight () {
		
		if (!highlightable) {
			return;
		}
		
		if (highlightObject != null) {
			highlightObject.SetActive (true);
		} else {
			Image image = GetComponentInChildren<Image>();
			if (image != null) {
				image.color = Color.yellow;
			}
		}
		
		ButtonFlash flash = GetComponentInChildren<ButtonFlash>();
		
		if (flash != null) {
			flash.StopFlashing ();
		}
	}
	
	public virtual void UnHighlight () {
		
		if (!highlightable) {
			return;
		}
		
		if (highlightObject != null) {
			highlightObject.SetActive (false);
		} else {
			Image image = GetComponentInChildren<Image>();
			if (image != null) {
				image.color = Color.white;
			}
		}
		
		ButtonFlash flash = GetComponentInChildren<ButtonFlash>();
		
		if (flash != null) {
			flash.StartFlashing ();
		}
	}
	
	/// <summary>
	/// The base version returns false for any input vector.
	/// </summary>
	public virtual bool ConsumeInput (Vector2 vec) {
		return false;
	}
}
