/*
 * Scene-persistent spawner of game objects from prefab references assigned in the Inspector.
 * Callers reach it through the lazily cached Instance and call a Create method, which instantiates
 * a prefab and returns it cast to GameObject. Array-backed kinds take an index that is
 * range-checked, logging and returning null when out of range, and several have a _Random variant
 * that picks a uniform index. Single-prefab kinds instantiate directly, and slices are looked up
 * by string id instead.
 */
using UnityEngine;

/// <summary>
/// Pairs a prefab with a string id so CreateSlice can pick it by name; Serializable lets Unity edit
/// arrays of it in the Inspector.
/// </summary>
[System.Serializable]
public class SlicePrefab {
	public UnityEngine.Object prefab;
	public string id;
}

public class PrefabFactory : MonoBehaviour {
	static PrefabFactory _instance;
	/// <summary>
	/// Returns the cached factory, searching the loaded scene with FindObjectOfType the first time
	/// or after the cached one is destroyed (Unity's overloaded == treats a destroyed object as
	/// null); yields null when no PrefabFactory exists.
	/// </summary>
	public static PrefabFactory Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType< PrefabFactory >();
			}

			return _instance;
		}
	}

	public SlicePrefab[] slicePrefabs;
	public UnityEngine.Object[] burningCarPrefabs;
	public UnityEngine.Object[] flippedCarPrefabs;
	public UnityEngine.Object[] gasStationPrefabs;
	public UnityEngine.Object flameEmitterPrefab;
	public UnityEngine.Object barrelEmitterPrefab;
	public UnityEngine.Object[] buildingPrefabs;
	public UnityEngine.Object mausoleumPrefab;
	public UnityEngine.Object swingPrefab;
	public UnityEngine.Object fountainPrefab;
	public UnityEngine.Object[] polePrefabs;
	public UnityEngine.Object[] emergencyVehiclePrefabs;
	public UnityEngine.Object[] regularVehiclePrefabs;
	public UnityEngine.Object[] logPrefabs;
	public UnityEngine.Object[] pickupPrefabs;
	public UnityEngine.Object[] weaponPickupPrefabs;
	public UnityEngine.Object zombiePrefab;
	public UnityEngine.Object gunnerPrefab;
	public UnityEngine.Object grenadierPrefab;
	public UnityEngine.Object zombieScoreTagPrefab;
	public UnityEngine.Object lineFaderPrefab;
	public UnityEngine.Object lightningEffectPrefab;
	public UnityEngine.Object zombieShockPrefab;
	public UnityEngine.Object teslaCoilPrefab;
	public UnityEngine.Object glowEffectPrefab;
	public UnityEngine.Object groundShockEffectPrefab;
	public UnityEngine.Object grenadePrefab;
	public UnityEngine.Object raptorPrefab;
	public UnityEngine.Object dilophosaurusPrefab;
	public UnityEngine.Object rexPrefab;
	public UnityEngine.Object spinoPrefab;

	/// <summary>
	/// Linear scan returning a new instance of the first entry whose id matches exactly; with
	/// duplicate ids later entries are never reached, and an unknown id logs and returns null.
	/// </summary>
	public GameObject CreateSlice(string sliceId) {
		for(int i = 0; i < slicePrefabs.Length; i++) {
			SlicePrefab sp = slicePrefabs[i];
			if(sp.id == sliceId) {
				return Instantiate (sp.prefab) as GameObject;
			}
		}

		Debug.Log ("PrefabFactory: CreateSlice: Couldn't find slice with id '" + sliceId + "'");
		return null;
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so each prefab is equally likely;
	/// with an empty array it returns 0, which the index check rejects, giving null.
	/// </summary>
	public GameObject CreateBurningCar_Random() {
		return CreateBurningCar( Random.Range(0, burningCarPrefabs.Length) );
	}
	
	/// <summary>
	/// The bounds check turns a bad index into a logged null instead of an exception, so callers
	/// must handle null; the as cast also yields null when the prefab is not a GameObject.
	/// </summary>
	public GameObject CreateBurningCar(int ind) {
		if(ind < 0 || ind >= burningCarPrefabs.Length) {
			Debug.Log ("PrefabFactory: CreateBurningCar: Tried to create a non-existent prefab!");
			return null;
		}

		return Instantiate (burningCarPrefabs[ind]) as GameObject;
	}

	public GameObject CreateFlippedCar_Random() {
		return CreateFlippedCar( Random.Range(0, flippedCarPrefabs.Length) );
	}
	
	public GameObject CreateFlippedCar(int ind) {
		if(ind < 0 || ind >= flippedCarPrefabs.Length) {
			Debug.Log ("PrefabFactory: CreateFlippedCar: Tried to create a non-existent prefab!");
			return null;
		}

		return Instantiate (flippedCarPrefabs[ind]) as GameObject;
	}

	public GameObject CreateGasStation(int ind) {
		if(ind < 0 || ind >= gasStationPrefabs.Length) {
			Debug.Log ("PrefabFactory: CreateGasStation: Tried to create a non-existent prefab!");
			return null;
		}

		return Instantiate (gasStationPrefabs[ind]) as GameObject;
	}

	/// <summary>
	/// Single-prefab creators do no checks, so the field must be assigned; Unity's Instantiate
	/// throws on a null original.
	/// </summary>
	public GameObject CreateFlameEmitter() {
		return Instantiate (flameEmitterPrefab) as GameObject;
	}

	public GameObject CreateBarrelEmitter() {
		return Instantiate (barrelEmitterPrefab) as GameObject;
	}

	public GameObject CreateBuilding(int ind) {
		if(ind < 0 || ind >= buildingPrefabs.Length) {
			Debug.Log ("PrefabFactory: CreateBuilding: Tried to create a non-existent prefab!");
			return null;
		}
		
		return Instantiate (buildingPrefabs[ind]) as GameObject;
	}

	public GameObject CreateMausoleum() {
		return Instantiate (mausoleumPrefab) as GameObject;
	}

	public GameObject CreateSwing() {
		return Instantiate (swingPrefab) as GameObject;
	}

	public GameObject CreateFountain() {
		return Instantiate (fountainPrefab) as GameObject;
	}

	public GameObject CreatePole(int ind) {
		if(ind < 0 || ind >= polePrefabs.Length) {
			Debug.Log ("PrefabFactory: CreatePole: Tried to create a non-existent prefab!");
			return null;
		}
		
		return Instantiate (polePrefabs[ind]) as GameObject;
	}

	public GameObject CreateEmergencyVehicle_Random() {
		return CreateEmergencyVehicle( Random.Range(0, emergencyVehiclePrefabs.Length) );
	}
	
	public GameObject CreateEmergencyVehicle(int ind) {
		if(ind < 0 || ind >= emergencyVehiclePrefabs.Length) {
			Debug.Log ("PrefabFactory: CreateEmergencyVehicle: Tried to create a non-existent prefab!");
			return null;
		}
		
		return Instantiate (emergencyVehiclePrefabs[ind]) as GameObject;
	}

	public GameObject CreateRegularVehicle_Random() {
		return CreateRegularVehicle( Random.Range(0, regularVehiclePrefabs.Length) );
	}

	public GameObject CreateRegularVehicle(int ind) {
		if(ind < 0 || ind >= regularVehiclePrefabs.Length) {
			Debug.Log ("PrefabFactory: CreateRegularVehicle: Tried to create a non-existent prefab!");
			return null;
		}
		
		return Instantiate (regularVehiclePrefabs[ind]) as GameObject;
	}

	public GameObject CreateLog(int ind) {
		if(ind < 0 || ind >= logPrefabs.Length) {
			Debug.Log ("PrefabFactory: CreateLog: Tried to create a non-existent prefab!");
			return null;
		}
		
		return Instantiate (logPrefabs[ind]) as GameObject;
	}

	public GameObject CreatePickup_Random() {
		return CreatePickup( Random.Range(0, pickupPrefabs.Length) );
	}

	/// <summary>
	/// Draws from index 1 upward, so the first pickup is never chosen; with a one-element array
	/// Range(1, 1) returns 1, which fails the bounds check and returns null.
	/// </summary>
	public GameObject CreatePickup_Random_NoCoin() {
		return CreatePickup( Random.Range(1, pickupPrefabs.Length) );
	}

	public GameObject CreatePickup(int ind) {
		if(ind < 0 || ind >= pickupPrefabs.Length) {
			Debug.Log ("PrefabFactory: CreatePickup: Tried to create a non-existent prefab!");
			return null;
		}
		
		return Instantiate (pickupPrefabs[ind]) as GameObject;
	}

	public GameObject CreateWeaponPickup_Random() {
		return CreateWeaponPickup( Random.Range(0, weaponPickupPrefabs.Length) );
	}

	public GameObject CreateWeaponPickup(int ind) {
		if(ind < 0 || ind >= weaponPickupPrefabs.Length) {
			Debug.Log ("PrefabFactory: CreateWeaponPickup: Tried to create a non-existent prefab!");
			return null;
		}
		
		return Instantiate (weaponPickupPrefabs[ind]) as GameObject;
	}

	public GameObject CreateZombie() {
		return Instantiate (zombiePrefab) as GameObject;
	}

	public GameObject CreateGunner() {
		return Instantiate (gunnerPrefab) as GameObject;
	}

	public GameObject CreateGrenadier() {
		return Instantiate (grenadierPrefab) as GameObject;
	}

	public GameObject CreateZombieScoreTag() {
		return Instantiate (zombieScoreTagPrefab) as GameObject;
	}

	public GameObject CreateLineFader() {
		return Instantiate (lineFaderPrefab) as GameObject;
	}

	public GameObject CreateLightningEffect() {
		return Instantiate (lightningEffectPrefab) as GameObject;
	}

	public GameObject CreateZombieShockEffect() {
		return Instantiate (zombieShockPrefab) as GameObject;
	}

	public GameObject CreateTeslaCoil() {
		return Instantiate (teslaCoilPrefab) as GameObject;
	}

	public GameObject CreateGlowEffect() {
		return Instantiate (glowEffectPrefab) as GameObject;
	}

	public GameObject CreateGroundShockEffect() {
		return Instantiate (groundShockEffectPrefab) as GameObject;
	}

	public GameObject CreateGrenade() {
		return Instantiate (grenadePrefab) as GameObject;
	}

	public GameObject CreateRaptor() {
		return Instantiate (raptorPrefab) as GameObject;
	}

	public GameObject CreateDilophosaurus() {
		return Instantiate (dilophosaurusPrefab) as GameObject;
	}

	/// <summary>
	/// Range(0, 2) yields 0 or 1, so the rex and spino prefabs each come up half the time.
	/// </summary>
	public GameObject CreateRex() {
		int rand = Random.Range(0, 2);
		if(rand == 0) {
			return Instantiate (rexPrefab) as GameObject;
		} else {
			return Instantiate (spinoPrefab) as GameObject;
		}
	}

	/// <summary>
	/// Keeps the factory alive across scene loads so the reference cached by Instance stays valid.
	/// </summary>
	void Awake() {
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
