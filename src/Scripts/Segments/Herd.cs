using System.Collections.Generic;
using UnityEngine;

public class Herd : Slice {

    public float minSpacing = 1f; // Randomly select spacing between dinos
    public float maxSpacing = 1f;

    public float minSpeed = 1f; // How quickly a dino will cross the screen
    public float maxSpeed = 3f;

    public bool preWarm = true;

    public GameObject[] herderPrefab;

    public bool doOnce;

    private int dinoSelect; // pick which herder prefab to spawn

    static bool currentDirection = false;
    private float nextHerderTime;
    private float speed;
    private bool direction;

    private bool hasHerders = true;
    private Vector3 offset = Vector3.zero;

    public static void SetDirection(bool dir){
        currentDirection = dir;
    }

	public static Slice CreateField(int index, bool[] previousTraversability){
        GameObject newObject = PrefabFactory.Instance.CreateSlice("fieldherd");
        Herd obj = newObject.GetComponent<Herd>();

        obj.index = index;
        obj.transform.position += Vector3.forward * index;
        obj.Color();
        obj.makeExterior(false, true, true, true);

        obj.SetTraversability(previousTraversability);
        obj.ComputeTraversability();

        return obj;
	}

    public static Slice CreateJungle(int index, bool[] previousTraversability, bool hasHerders = true){
        GameObject newObject = PrefabFactory.Instance.CreateSlice("jungleherd");
        Herd obj = newObject.GetComponent<Herd>();

        obj.hasHerders = hasHerders;
        obj.offset = Vector3.forward * 0.5f;

        obj.index = index;
        obj.transform.position += Vector3.forward * index;
        obj.Color();
        obj.makeExterior(false, true, true, true);
        obj.SetTraversability(previousTraversability);
        obj.makeInterior(UnityEngine.Random.Range(2,5), false, true);
        obj.ComputeTraversability();

        return obj;
    }

    void Start () {

        if(!hasHerders) return;

        speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
        nextHerderTime = Time.time + (UnityEngine.Random.Range(minSpacing, maxSpacing) / speed);

        direction = currentDirection;

        dinoSelect = UnityEngine.Random.Range(0,2);
        PreWarm();
	}

    void PreWarm(){
        if(!hasHerders) return;
        if(!preWarm) return;

        float time = 0;
        List<Herder> thingsToMove = new List<Herder>();

        while(true){
            bool offScreen = false;
            foreach(Herder herder in thingsToMove){
                herder.transform.position += herder.transform.forward * speed * time;

                if(herder.transform.position.x < -5 || herder.transform.position.x > 15)
                    offScreen = true;
            }

            if(offScreen) break;

            GameObject newHerder = Instantiate(herderPrefab[dinoSelect]);
            Herder herderScript = newHerder.GetComponent<Herder>();
            herderScript.Init(new Vector3(
                (direction) ? 15 : -5,
                SurfaceHeight(), index
            ) + offset, direction ? Vector3.left : Vector3.right, speed);

            thingsToMove.Add(herderScript);

            time = (UnityEngine.Random.Range(minSpacing, maxSpacing) / speed);

        }
    }


	// Update is called once per frame
	void Update ()
    {
        if(!hasHerders) return;

        // This is the function that will repeatedly spawn dino family members

        // If the current time has passed the time at which the next dino should spawn ...
        if(GameData.gameState == GameState.RUNNING){
            if(Time.time >= nextHerderTime){
                if(herderPrefab != null)
                {
                    GameObject newHerder = Instantiate(herderPrefab[dinoSelect]);
                    Herder herderScript = newHerder.GetComponent<Herder>();
                    herderScript.Init(new Vector3(
                        (direction) ? 15 : -5,
                        SurfaceHeight(), index
                    ) + offset, direction ? Vector3.left : Vector3.right, speed);
                }

                nextHerderTime = Time.time + (UnityEngine.Random.Range(minSpacing, maxSpacing) / speed); // randomize the spacing between instatiations

                if(doOnce){
                    hasHerders = false;
                }
            }
        }
	}
}
