/*
 * Streams the level as a rolling window of 20 slices: StartMap fills it, and UpdateProgress, once
 * the progress passed in comes within 10 of the newest slice's index, destroys the oldest slice
 * and appends one. Slices come from the nested Zone, which queues slice types in ChooseNextSlices,
 * builds them one by one in MakeNextSlice, and returns null when spent, so makeNextSlice swaps in
 * the zone from MakeNextZone. Zone statics carry the previous slice and triceratops spacing across
 * zones, and StartMap must run before SliceAt or UpdateProgress.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapGenerator : MonoBehaviour {
	static public SoundscapeType lastSoundscape = SoundscapeType.None;

	public Object[] slicePrefabs;

	/// <summary>
	/// When set, StartZone gives the tutorial even if GameData marks it done.
	/// </summary>
	public bool forceTutorial;

	/// <summary>
	/// Each value has its own case in sliceTypeToSlice.
	/// </summary>
	enum SliceType {
		Jungle_Start,
		Jungle_End,
		Jungle_Blank,
		Jungle_Plants,
		Jungle_Stream,
		Jungle_Herd,
		Jungle_Herd_Blank,
		Pen_Blank,
		Pen_Entrance,
		Pen_Exit,
		Pen_Interior_Blank,
		Pen_Interior,
		Field_Blank,
		Field_Foliage,
		Field_Foliage_NoLargeObjects,
		Field_Herd,
		Ride_Blank,
		Ride_Track,
		Ride_Hut_Master,
		Ride_Hut,
		Tutorial_CenterPath,
		Tutorial_SecondPath_Exit,
		Tutorial_SecondPath,
		Tutorial_SecondPath_Blockage,
		Tutorial_SecondPath_Zombie,
		Tutorial_FirstKink,
		Tutorial_FirstKink_Pre,
		Tutorial_FirstKink_Post,
		Tutorial_SecondKink,
		Tutorial_SecondKink_Pre,
		Tutorial_SecondKink_Post,
		Tutorial_FirstPath,
		Tutorial_FirstPath_Pistol,
		Tutorial_Sparse,
		Tutorial_Sparse_Zombies,
		Tutorial_Blank,
		Clearing
	}

	enum ZoneType {
		Jungle,
		Pen,
		Field,
		Centre,
		Ride,
		Tutorial,
		Clearing
	}

	class Zone {
		static SliceType lastChosenSliceType;
		static ZoneType lastFeatureZone = ZoneType.Clearing;
		/// <summary>
		/// Static so a new zone's first slice joins up with the previous zone's last slice.
		/// </summary>
		static Slice lastSlice;

		/// <summary>
		/// Counts jungle steps across zones; from 30, the Jungle_Start step makes 31, which passes
		/// the strict &gt; 30 herd test on the next step.
		/// </summary>
		static int spacesSinceTriceratops = 30;

		ZoneType zoneType;
		int length; // how many slices until end of zone
		int totalLength; // total length of zone
		int progress; // how many slices through zone the last is
		List<SliceType> pendingSliceTypes; // slices that have been generated, but not created

		bool hasFeatureSlice = false;

		const int minStreamSpacing = 3;
		/// <summary>
		/// Only plants and herd steps raise this, so each jungle zone needs three of them before
		/// its first stream.
		/// </summary>
		int spacesSinceStream;

		const int minHerdSpacing = 3;
		const int maxHerdSpacing = 8;
		int spacesSinceHerd = 0;

		static ZoneType lastZoneType;

		const int minTriceratopsSpacing = 30;

		// USEFUL METHODS

		static void ResetStaticState(){
			// Resets state owned by Rex, Field and MapGenerator; Zone's own statics are left
			// unchanged.
			Rex.ResetRexState();
			Field.lastRaptor = 0;
			MapGenerator.lastSoundscape = SoundscapeType.None;
		}

		/// <summary>
		/// Gives the tutorial the first time (marking it done) or when forceTutorial is set, and
		/// otherwise a 12-step clearing.
		/// </summary>
		static public Zone StartZone() {
			ResetStaticState();
			if(GameData.hasDoneTutorial == 0 || Instance.forceTutorial){
				GameData.hasDoneTutorial = 1;
				return TutorialZone();
			}
			Zone zone = new Zone();
			zone.zoneType = ZoneType.Clearing;
			zone.length = 12;
			zone.totalLength = zone.length;
			zone.progress = 0;
			zone.pendingSliceTypes = new List<SliceType>();
			return zone;
		}

		/// <summary>
		/// The first ChooseNextSlices call queues the whole 25-slice script and sets length to 0,
		/// so 100 only needs to be positive to pass MakeNextSlice's null check.
		/// </summary>
		static public Zone TutorialZone() {
			Zone zone = new Zone();
			zone.zoneType = ZoneType.Tutorial;
			zone.length = 100;
			zone.totalLength = zone.length;
			zone.progress = 0;
			zone.pendingSliceTypes = new List<SliceType>();
			return zone;
		}

		/// <summary>
		/// Int Random.Range excludes the maximum, so length is 10 to 16 steps; stream and herd runs
		/// add slices without using steps.
		/// </summary>
		static public Zone JungleZone() {
			Zone zone = new Zone();
			zone.zoneType = ZoneType.Jungle;
			zone.length = Random.Range(10, 17);
			zone.totalLength = zone.length;
			zone.progress = 0;
			zone.pendingSliceTypes = new List<SliceType>();
			return zone;
		}

		static public Zone PenZone() {
			Zone zone = new Zone();
			zone.zoneType = ZoneType.Pen;
			zone.length = Random.Range(10, 17);
			zone.totalLength = zone.length;
			zone.progress = 0;
			zone.pendingSliceTypes = new List<SliceType>();
			return zone;
		}

		static public Zone FieldZone() {
			Zone zone = new Zone();
			zone.zoneType = ZoneType.Field;
			zone.length = Random.Range(10, 17);
			zone.totalLength = zone.length;
			zone.progress = 0;
			zone.pendingSliceTypes = new List<SliceType>();
			return zone;
		}

		/// <summary>
		/// This length only lasts until the first ChooseNextSlices call, which queues the whole
		/// ride and sets it to 0.
		/// </summary>
		static public Zone RideZone() {
			Zone zone = new Zone();
			zone.zoneType = ZoneType.Ride;
			zone.length = Random.Range(10, 17);
			zone.totalLength = zone.length;
			zone.progress = 0;
			zone.pendingSliceTypes = new List<SliceType>();
			return zone;
		}

		// INSTANCE METHODS

		public void ChooseNextSlices() {

			// One draw r serves every test below, so in a jungle r < 0.18 gives a stream when
			// spacing allows, and r < 0.25 otherwise gives a herd.
			float r = Random.Range(0f, 1f);

			switch(zoneType) {
				case ZoneType.Jungle:
					// Start and end slices are fixed, so streams and herds only appear in between.
					if(progress == 0){
						pendingSliceTypes.Add(SliceType.Jungle_Start);
						lastChosenSliceType = SliceType.Jungle_Start;
					}
					else if(length == 1) {
						pendingSliceTypes.Add(SliceType.Jungle_End);
						lastChosenSliceType = SliceType.Jungle_End;
					}
					else if(r < 0.18f && spacesSinceStream >= minStreamSpacing) {
						// Queues a run of 1 to 5 stream slices at once, its length picked from the
						// paired weights.
						int stream_len = Probability.GetWeightedChoice<int>(new int[]{1,2,3,4,5},new int[]{4,6,4,3,1});
						for(int i = 0; i < stream_len; i++) {
							pendingSliceTypes.Add(SliceType.Jungle_Stream);
							lastChosenSliceType = SliceType.Jungle_Stream;
						}
						// Cancels the counter update after the switch, so a stream run uses no
						// length; length 5 stays 5 after a 3-slice stream.
						length += 1;
						progress -= 1;
						spacesSinceStream = 0;
					}
					else {
						// Queued as a Herd and Herd_Blank pair but counted as one step.
						if(r < 0.25f && spacesSinceTriceratops > minTriceratopsSpacing){
							pendingSliceTypes.Add(SliceType.Jungle_Herd);
							pendingSliceTypes.Add(SliceType.Jungle_Herd_Blank);
							lastChosenSliceType = SliceType.Jungle_Herd_Blank;
							spacesSinceTriceratops = 0;
						}
						else {
							pendingSliceTypes.Add(SliceType.Jungle_Plants);
							lastChosenSliceType = SliceType.Jungle_Plants;
						}
						spacesSinceStream += 1;
					}
					// Runs on every jungle step, start, end and streams included.
					spacesSinceTriceratops += 1;
					length -= 1;
					progress += 1;
					break;
				case ZoneType.Pen:
					// Fixed layout from the counters, tested in this order; length 10 gives Blank,
					// Entrance, Interior_Blank, four Interior, Interior_Blank, Exit, Blank.
					if(progress == 0 || length == 1) {
						pendingSliceTypes.Add(SliceType.Pen_Blank);
						lastChosenSliceType = SliceType.Pen_Blank;
					}
					else if(progress == 1) {
						pendingSliceTypes.Add(SliceType.Pen_Entrance);
						lastChosenSliceType = SliceType.Pen_Entrance;
					}
					else if(length == 2) {
						pendingSliceTypes.Add(SliceType.Pen_Exit);
						lastChosenSliceType = SliceType.Pen_Exit;
					}
					else if(progress == 2 || length == 3) {
						pendingSliceTypes.Add(SliceType.Pen_Interior_Blank);
						lastChosenSliceType = SliceType.Pen_Interior_Blank;
					}
					else {
						pendingSliceTypes.Add(SliceType.Pen_Interior);
						lastChosenSliceType = SliceType.Pen_Interior;
					}
					length -= 1;
					progress += 1;
					break;
				case ZoneType.Field:
					// The length 2 test comes before the herd test, so a herd never starts in the
					// last two steps.
					if(progress == 0 || length == 1){
						pendingSliceTypes.Add(SliceType.Field_Blank);
						lastChosenSliceType = SliceType.Field_Blank;
						spacesSinceHerd += 1;
					}
					else if(length == 2) {
						pendingSliceTypes.Add(SliceType.Field_Foliage_NoLargeObjects);
						lastChosenSliceType = SliceType.Field_Foliage_NoLargeObjects;
						spacesSinceHerd += 1;
					}
					else if((r < 0.8f || spacesSinceHerd < minHerdSpacing) && spacesSinceHerd < maxHerdSpacing){
						pendingSliceTypes.Add(SliceType.Field_Foliage);
						lastChosenSliceType = SliceType.Field_Foliage;
						spacesSinceHerd += 1;
					}
					else{
						// A herd run is one foliage slice without large objects, then 2 to 5
						// Field_Herd slices sharing one random direction; like streams it uses no
						// length.
						pendingSliceTypes.Add(SliceType.Field_Foliage_NoLargeObjects);
						lastChosenSliceType = SliceType.Field_Foliage_NoLargeObjects;
						int herd_len = Probability.GetWeightedChoice<int>(new int[]{2,3,4,5},new int[]{3,6,4,1});
						Herd.SetDirection(Random.Range(0,2)==0);
						for(int i = 0; i < herd_len; i++) {
							pendingSliceTypes.Add(SliceType.Field_Herd);
							lastChosenSliceType = SliceType.Field_Herd;
						}
						length += 1;
						progress -= 1;
						spacesSinceHerd = 0;
					}
					length -= 1;
					progress += 1;
					break;
				case ZoneType.Ride:
					// Queues track, master hut, hut, and with a 1 in 4 chance a second track;
					// length 0 ends the zone once these drain.
					if(progress == 0) {
						pendingSliceTypes.Add(SliceType.Ride_Track);
						pendingSliceTypes.Add(SliceType.Ride_Hut_Master);
						pendingSliceTypes.Add(SliceType.Ride_Hut);
						if(Random.Range(0, 4) == 0){
							pendingSliceTypes.Add(SliceType.Ride_Track);
						}
						length = 0;
					}
					break;
				case ZoneType.Tutorial:
					// A fixed script of 25 slices queued in one call; MakeNextZone always follows
					// it with a jungle.
					for(int i=0;i<10;i++) {
						pendingSliceTypes.Add(SliceType.Tutorial_CenterPath);
					}
					pendingSliceTypes.Add(SliceType.Tutorial_FirstKink_Pre);
					pendingSliceTypes.Add(SliceType.Tutorial_FirstKink);
					pendingSliceTypes.Add(SliceType.Tutorial_SecondKink_Pre);
					pendingSliceTypes.Add(SliceType.Tutorial_SecondKink);
					pendingSliceTypes.Add(SliceType.Tutorial_SecondKink_Post);
					pendingSliceTypes.Add(SliceType.Tutorial_SecondPath_Zombie);
					pendingSliceTypes.Add(SliceType.Tutorial_SecondPath_Exit);
					pendingSliceTypes.Add(SliceType.Tutorial_Blank);
					pendingSliceTypes.Add(SliceType.Tutorial_Sparse);
					pendingSliceTypes.Add(SliceType.Tutorial_Sparse);
					pendingSliceTypes.Add(SliceType.Tutorial_Sparse);
					pendingSliceTypes.Add(SliceType.Tutorial_Sparse_Zombies);
					pendingSliceTypes.Add(SliceType.Tutorial_Sparse);
					pendingSliceTypes.Add(SliceType.Tutorial_Sparse_Zombies);
					pendingSliceTypes.Add(SliceType.Jungle_Blank);
					length = 0;
					break;
				case ZoneType.Clearing:
					// One clearing per step, so the start zone yields 12.
					pendingSliceTypes.Add(SliceType.Clearing);
					lastChosenSliceType = SliceType.Clearing;
					length -= 1;
					progress += 1;
					break;
				default :
					break;
			}


		}

		public Slice MakeNextSlice(int coverage) {
			// Null only when steps are spent and nothing is queued, which makeNextSlice takes as
			// the cue to change zones.
			if(length <= 0 && pendingSliceTypes.Count == 0){
				return null;
			}
			if(pendingSliceTypes.Count == 0){
				ChooseNextSlices();
			}
			SliceType sliceType = pendingSliceTypes[0];
			pendingSliceTypes.RemoveAt(0);
			// The empty array is used while no slice has been made yet.
			Slice slice = sliceTypeToSlice(coverage, sliceType, lastSlice != null ? lastSlice.Traversability() : new bool[]{});
			lastSlice = slice;
			return slice;
		}

		// should only be called if MakeNextSlice returns null
		public Zone MakeNextZone(int coverage) {
			// The next zone is always a different type: Random.Range(0, 3) picks evenly among the
			// other three, e.g. after Field 0 gives Jungle, 1 Pen, 2 Ride. Clearing picks among
			// all four.
			lastZoneType = zoneType;
			float r = Random.Range(0f, 1f);
			switch(zoneType) {
				case ZoneType.Jungle:
					switch(Random.Range(0, 3)){
						case 0 :
							return PenZone();
						case 1 :
							return FieldZone();
						default :
							return RideZone();
					}
				case ZoneType.Pen:
					switch(Random.Range(0, 3)){
						case 0 :
							return JungleZone();
						case 1 :
							return FieldZone();
						default :
							return RideZone();
					}
				case ZoneType.Field:
					switch(Random.Range(0, 3)){
						case 0 :
							return JungleZone();
						case 1 :
							return PenZone();
						default :
							return RideZone();
					}
				case ZoneType.Ride:
					switch(Random.Range(0, 3)){
						case 0 :
							return JungleZone();
						case 1 :
							return PenZone();
						default :
							return FieldZone();
					}
				case ZoneType.Tutorial:
					return JungleZone();
				default :
					switch(Random.Range(0, 4)){
						case 0 :
							return JungleZone();
						case 1 :
							return PenZone();
						case 2 :
							return FieldZone();
						default :
							return RideZone();
					}
			}
		}

		/// <summary>
		/// Paired types share one generator with a bool argument; the scripted tutorial path pieces
		/// take only coverage.
		/// </summary>
		Slice sliceTypeToSlice(int coverage, SliceType sliceType, bool[] previousTraversability) {
			switch(sliceType) {
				case SliceType.Jungle_Blank :
					return Jungle.CreateBlank(coverage, previousTraversability);
				case SliceType.Jungle_Start :
					return Jungle.CreateStart(coverage, previousTraversability);
				case SliceType.Jungle_End :
					return Jungle.CreateEnd(coverage, previousTraversability);
				case SliceType.Jungle_Plants :
					return Jungle.CreatePlants(coverage, previousTraversability);
				case SliceType.Jungle_Stream :
					return Water.Create(coverage, previousTraversability);
				case SliceType.Jungle_Herd :
					return Herd.CreateJungle(coverage, previousTraversability, true);
				case SliceType.Jungle_Herd_Blank :
					return Herd.CreateJungle(coverage, previousTraversability, false);
				case SliceType.Pen_Blank :
					return Pen.CreateBlank(coverage, previousTraversability);
				case SliceType.Pen_Entrance :
					return Pen.CreateEntrance(coverage, previousTraversability);
				case SliceType.Pen_Exit :
					return Pen.CreateExit(coverage, previousTraversability);
				case SliceType.Pen_Interior :
					return Pen.CreateInterior(coverage, previousTraversability);
				case SliceType.Pen_Interior_Blank :
					return Pen.CreateInteriorBlank(coverage, previousTraversability);
				case SliceType.Field_Blank :
					return Field.CreateBlank(coverage, previousTraversability);
				case SliceType.Field_Foliage :
					return Field.CreateFilled(coverage, previousTraversability, true);
				case SliceType.Field_Foliage_NoLargeObjects :
					return Field.CreateFilled(coverage, previousTraversability, false);
				case SliceType.Field_Herd :
					return Herd.CreateField(coverage, previousTraversability);
				case SliceType.Ride_Blank :
					return Ride.CreateBlank(coverage, previousTraversability);
				case SliceType.Ride_Track :
					return Road.CreateTrackRoad(coverage, previousTraversability);
				case SliceType.Ride_Hut_Master :
					return Ride.CreateHut(coverage, previousTraversability, true);
				case SliceType.Ride_Hut :
					return Ride.CreateHut(coverage, previousTraversability, false);
				case SliceType.Tutorial_CenterPath :
					return Tutorial.CreateCenterPath(coverage);
				case SliceType.Tutorial_SecondPath :
					return Tutorial.CreateSecondPath(coverage);
				case SliceType.Tutorial_SecondPath_Exit :
					return Tutorial.CreateSecondPathExit(coverage);
				case SliceType.Tutorial_SecondPath_Blockage :
					return Tutorial.CreateSecondPathBlockage(coverage);
				case SliceType.Tutorial_SecondPath_Zombie :
					return Tutorial.CreateSecondPathZombie(coverage);
				case SliceType.Tutorial_FirstKink :
					return Tutorial.CreateFirstKink(coverage);
				case SliceType.Tutorial_FirstKink_Pre :
					return Tutorial.CreateFirstKinkPre(coverage);
				case SliceType.Tutorial_FirstKink_Post :
					return Tutorial.CreateFirstKinkPost(coverage);
				case SliceType.Tutorial_SecondKink :
					return Tutorial.CreateSecondKink(coverage);
				case SliceType.Tutorial_SecondKink_Pre :
					return Tutorial.CreateSecondKinkPre(coverage);
				case SliceType.Tutorial_SecondKink_Post :
					return Tutorial.CreateSecondKinkPost(coverage);
				case SliceType.Tutorial_FirstPath :
					return Tutorial.CreateFirstPath(coverage);
				case SliceType.Tutorial_FirstPath_Pistol :
					return Tutorial.CreateFirstPathPistol(coverage);
				case SliceType.Tutorial_Blank :
					return Tutorial.CreateBlank(coverage, previousTraversability);
				case SliceType.Tutorial_Sparse :
					return Tutorial.CreateSparse(coverage, previousTraversability);
				case SliceType.Tutorial_Sparse_Zombies :
					return Tutorial.CreateSparseZombies(coverage, previousTraversability);
				case SliceType.Clearing :
					return Clearing.CreateClearing(coverage, previousTraversability);
				default :
					return Jungle.CreateBlank(coverage, previousTraversability);
			}
		}
	}

	Slice[] slices;
	bool lastWaterDirection;
	int lastRoadDir;
	int roads;
	int waters;

	static MapGenerator _instance;
	/// <summary>
	/// Found in the scene on first use and cached; while none exists, every access searches again.
	/// </summary>
	public static MapGenerator Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType<MapGenerator>();
			}
			return _instance;
		}
	}

	Zone currentZone;

	/// <summary>
	/// Makes 20 slices with coverage -8 through 11 from a fresh start zone.
	/// </summary>
	public int StartMap() {
		slices = new Slice[20];

		currentZone = Zone.StartZone();

		int coverage = -8;
		for(int i = 0; i < slices.Length; i++){
			Slice slice = makeNextSlice(coverage, i);
			slices[i] =  slice;
			coverage += 1;
		}
		return 8;
	}

	/// <summary>
	/// Rounds z to a whole index (halves go to the even neighbour, so 2.5 gives 2) and scans for
	/// that Index; null if no live slice has it.
	/// </summary>
	public Slice SliceAt(float z){
		int index = (int)Mathf.Round(z);
		foreach(Slice s in slices){
			if(s.Index() == index) {
				return s;
			}
		}
		return null;
	}

	/// <summary>
	/// By array position, not Slice.Index; out of range gives null.
	/// </summary>
	public Slice SliceAtIndex(int ind){
		if(ind < 0 || ind >= slices.Length) {
			return null;
		}
		return slices[ind];
	}

	public int UpdateProgress(int progress) {
		// Moves at most one slice per call: newest index 30 with progress 21 leaves a gap of 9 and
		// shifts, while progress 20 leaves 10 and returns 0.
		int lastCoverage = slices[slices.Length - 1].Index();
		if(lastCoverage - progress < 10) {
			Destroy(slices[0].gameObject);
			for(int i = 0; i < slices.Length - 1; i++) {
				slices[i] = slices[i + 1];
			}
			slices[slices.Length - 1] = makeNextSlice(lastCoverage + 1, slices.Length - 1);
			// Raises the camera's lower z bound to the new oldest slice.
			CameraFollow.IncreaseMinZ(slices[0].Index());
			return -1;
		}
		return 0;
	}

	Slice makeNextSlice(int coverage, int ind){
		// A new zone has steps left and an empty queue, so its first MakeNextSlice returns a
		// slice.
		Slice slice = currentZone.MakeNextSlice(coverage);
		if(slice == null) {
			currentZone = currentZone.MakeNextZone(coverage);
			slice = currentZone.MakeNextSlice(coverage);
		}
		return slice;
	}

}
