/*
 * Liquid subclass whose Update, Start and preSimulate are overridden to do nothing.
 */
using UnityEngine;

public class PowerPlantPlatforms : Liquid {

	protected override void Update() {
	}

	protected override void preSimulate(int numFloaters) {}

	protected override void Start() {}

}
