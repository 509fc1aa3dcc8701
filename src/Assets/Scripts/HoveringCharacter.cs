/*
 * Bobs a Character up and down around its starting local position, swinging hoverMagnitude below
 * and above it.
 */
using UnityEngine;

public class HoveringCharacter : Character {
	
	private float hoverParam;
	private Vector3 basePos;
	public float hoverSpeed = 1f;
	public float hoverMagnitude = 1f;
	private bool hovering = true;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		hoverParam = 0;
		basePos = transform.localPosition;
	}
		
	// Update is called once per frame
	protected override void Update () {
		// Returning before base.Update means the base class update is also skipped while paused.
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		base.Update();
		if (hovering) {
			hoverParam += Time.deltaTime * hoverSpeed;
			hoverParam %= 2 * Mathf.PI;
			transform.localPosition = basePos + Vector3.up * hoverMagnitude * Mathf.Sin(hoverParam);
		}
	}
	
	public override void Die(DeathState deathType) {
		base.Die(deathType);
		hovering = false;
		hoverParam = 0;
	}
}
