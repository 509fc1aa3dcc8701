/*
 * A Car subtype with no members of its own, so it behaves as Car.
 */
using UnityEngine;

public class CopCar : Car {
	
}
