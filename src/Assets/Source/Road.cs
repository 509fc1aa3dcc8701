using UnityEngine;
using System.Collections.Generic;

public class Road : Slice {

	public float minSpeed = 2f;
	public float maxSpeed = 4f;
	public float minSpacing = 3f;
	public float maxSpacing = 8f;

	private static bool trackDirection;

	private bool direction;
	private float speed;
	private float nextCarTime;
	private List<Car> cars = new List<Car>();

	static Road create(string id, int index, bool direction) {
		GameObject path = PrefabFactory.Instance.CreateSlice(id);
		Road road = path.GetComponent<Road>();
		road.index = index;
		road.direction = direction;
		road.transform.position += Vector3.forward * index;
		road.Color();
		road.makeExterior(false, true, true, true);
		road.SetFullyTraversable();
		return road;
	}

	public static Slice CreateMudRoad(int index, bool[] previousTraversability) {
		return create("mudroad", index, Random.Range(0, 2) == 0);
	}

	public static Slice CreateDustRoad(int index, bool[] previousTraversability) {
		return create("dustroad", index, Random.Range(0, 2) == 0);
	}

	public static Slice CreateTrackRoad(int index, bool[] previousTraversability) {
		trackDirection = Ride.inField ? !trackDirection : Random.Range(0, 2) == 0;
		return create("trackroad", index, trackDirection);
	}

	void Start () {
		speed = Random.Range(minSpeed, maxSpeed);
		for (float x = direction ? 15f : -5f; x > -5.5f && x < 15.5f; x += (direction ? -1f : 1f) * Random.Range(minSpacing, maxSpacing)) {
			addCar(x);
		}
		nextCarTime = Time.time + Random.Range(minSpacing, maxSpacing) / speed;
	}

	void addCar(float x) {
		GameObject carObject = PrefabFactory.Instance.CreateRegularVehicle_Random();
		if (carObject == null) {
			return;
		}
		Car car = carObject.GetComponent<Car>();
		car.transform.position = new Vector3(x, SurfaceHeight(), index);
		car.transform.forward = direction ? Vector3.right : Vector3.left;
		car.SetSpeed(speed);
		car.Drive();
		cars.Add(car);
	}

	void Update () {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		foreach (Car car in cars.ToArray()) {
			if (car == null) {
				cars.Remove(car);
				continue;
			}
			car.transform.position += Vector3.right * car.Speed() * Time.deltaTime;
			if (car.transform.position.x < -6f || car.transform.position.x > 16f) {
				cars.Remove(car);
				Destroy(car.gameObject);
			}
		}
		if (Time.time >= nextCarTime) {
			addCar(direction ? -5f : 15f);
			nextCarTime = Time.time + Random.Range(minSpacing, maxSpacing) / speed;
		}
	}

	protected override void OnDestroy () {
		base.OnDestroy();
		foreach (Car car in cars) {
			if (car != null) {
				Destroy(car.gameObject);
			}
		}
	}
}
