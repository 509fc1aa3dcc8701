using UnityEngine;
using Xunit;

public class PlayerTests {
	MainPlayer p;
	GameController gc;

	void Start(int seed = 1, bool tutorial = true, int hero = 0) {
		Host.Reset();
		PlayerPrefs.SetInt("hasDoneTutorial", tutorial ? 0 : 1);
		PlayerPrefs.SetInt("curCharacter", hero);
		PlayScene.Build(seed);
		Host.Step();
		p = MainPlayer.Instance;
		gc = GameController.GetGameController();
	}

	static void Hop(Vector2 dir) {
		Program.Hop(dir);
	}

	static void NoExceptions() {
		Assert.Empty(Host.Exceptions);
	}

	Vector3 Cell() {
		Vector3 g = p.GroundPosition();
		return new Vector3(Mathf.Round(g.x), 0f, Mathf.Round(g.z));
	}

	void Place(int x, Slice s) {
		p.transform.position = new Vector3(x, s.SurfaceHeight(), s.Index());
	}

	static T Volume<T>(Vector3 at) where T : Component {
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = at;
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go.AddComponent<T>();
	}

	Slice FindSlice(System.Func<Slice, bool> want) {
		MapGenerator map = MapGenerator.Instance;
		for (int n = 0; n < 400; n++) {
			for (int i = 1; i < 19; i++) {
				if (want(map.SliceAtIndex(i))) {
					return map.SliceAtIndex(i);
				}
			}
			map.UpdateProgress(map.SliceAtIndex(19).Index());
		}
		return null;
	}

	// stands on the land row before the first stream, on the first walkable cell where `at` holds as the logs drift; returns the stream
	Slice StandBeforeStream(System.Func<Slice, int, bool> at) {
		Slice water = FindSlice(s => s is Liquid && !(MapGenerator.Instance.SliceAt(s.Index() - 1) is Liquid));
		Slice before = MapGenerator.Instance.SliceAt(water.Index() - 1);
		for (int n = 0; n < 600; n++) {
			Host.Step();
			for (int x = 0; x < 10; x++) {
				if (before.Walkable(x) && at(water, x)) {
					Place(x, before);
					return water;
				}
			}
		}
		return null;
	}

	void DiesAndMenuOpens() {
		Assert.True(p.IsDead());
		Assert.Equal(0, GameData.playerHealth);
		Host.Run(2f);
		Assert.Equal(MenuType.DEATH, GameController.curMenuType);
		Assert.True(gc.deathMenu.gameObject.activeSelf);
		Assert.False(gc.startMenu.gameObject.activeSelf);
	}

	[Fact]
	public void StartScreenOpensAndFirstHopDismissesIt() {
		Start();
		Assert.Equal(MenuType.MAIN, GameController.curMenuType);
		Assert.True(gc.startMenu.gameObject.activeSelf);
		Assert.False(gc.startMenu.cameraButton.activeSelf);
		Assert.Equal(AdController.IsRewardedLoaded(), gc.startMenu.heartButton.activeSelf);
		Assert.True(Program.Click("socialButton"));
		Assert.True(gc.startMenu.socialAnim.IsPlaying("socialUiIn"));
		Assert.True(Program.Click("socialButton"));
		Assert.True(gc.startMenu.socialAnim.IsPlaying("socialUiOut"));
		InControl.InputManager.ActiveDevice.DPad.Set(Vector2.up);
		Host.Step();
		InControl.InputManager.ActiveDevice.DPad.Set(Vector2.zero);
		Assert.True(gc.startMenu.anim.IsPlaying("TitleOut"));
		Assert.True(gc.startMenu.gameObject.activeSelf);
		Host.Run(0.3f);
		Assert.False(gc.startMenu.gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void HopsScoreFurthestRowHintsShowAndCameraFollows() {
		Start();
		TutorialController tc = Object.FindObjectOfType<TutorialController>();
		Assert.Equal(new Vector3(5, 0, 0), Cell());
		Hop(Vector2.up);
		Hop(Vector2.up);
		Hop(Vector2.up);
		Assert.Equal(new Vector3(5, 0, 3), Cell());
		Assert.True(tc.turnLeftGUI.gameObject.activeSelf);
		Hop(Vector2.right);
		Hop(Vector2.right);
		Hop(Vector2.up);
		Assert.Equal(new Vector3(7, 0, 4), Cell());
		Assert.True(tc.turnRightGUI.gameObject.activeSelf);
		Assert.False(tc.turnLeftGUI.gameObject.activeSelf);
		Hop(Vector2.down);
		Assert.Equal(3, p.SliceIndex());
		Assert.Equal(4, GameData.GetScore());
		Assert.Equal(14, MapGenerator.Instance.SliceAtIndex(19).Index());
		Host.Run(1f);
		ScoreText st = Object.FindObjectOfType<ScoreText>();
		Assert.Equal("4", st.GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("TOP 4", st.topScore.text);
		Vector3 cam = Camera.main.transform.position;
		Assert.InRange(cam.x, 5.5f, 6.1f);
		Assert.InRange(cam.z, 4.5f, 5.5f);
		NoExceptions();
	}

	[Fact]
	public void DamageLowersHeartsThenDeathCrumblesAndOpensDeathMenu() {
		Start();
		HeartScript hearts = Object.FindObjectOfType<HeartScript>();
		Host.Step();
		Vector3 cam = Camera.main.transform.position;
		Assert.False(p.Damage(2));
		Assert.False(p.Damage(0));
		Host.Step();
		Assert.Equal(3, GameData.playerHealth);
		Assert.NotEqual(cam, Camera.main.transform.position);
		Assert.True(hearts.heart3.activeSelf);
		Assert.False(hearts.heart4.activeSelf);
		Assert.Null(DeathCamera.Instance.GetComponent<Camera>().targetTexture);
		Assert.True(p.Damage(3));
		Assert.False(p.Damage(1));
		Assert.Null(p.GetComponentInChildren<Hero>().parts[0].transform.parent);
		Assert.NotNull(DeathCamera.Instance.GetComponent<Camera>().targetTexture);
		DiesAndMenuOpens();
		Hop(Vector2.up);
		Assert.Equal(0, p.SliceIndex());
		NoExceptions();
	}

	[Fact]
	public void PauseStopsTheWorldAndCountdownResumes() {
		Start();
		Assert.True(Program.Click("PauseButton"));
		Assert.Equal(GameState.PAUSED, GameData.gameState);
		Hop(Vector2.up);
		Assert.Equal(0, p.SliceIndex());
		CountDown cd = gc.countDown;
		Assert.True(cd.gameObject.activeSelf);
		Assert.True(Program.Click("unPauseButton"));
		Host.Run(2.5f);
		Assert.Equal("1", cd.textObj.text);
		Assert.Equal(GameState.PAUSED, GameData.gameState);
		Host.Run(0.6f);
		Assert.Equal(GameState.RUNNING, GameData.gameState);
		Assert.False(cd.gameObject.activeSelf);
		Hop(Vector2.up);
		Assert.Equal(1, p.SliceIndex());
		NoExceptions();
	}

	[Fact]
	public void HopOntoALogRidesItAndLeavingTheFieldKills() {
		Start(3, false);
		Slice water = StandBeforeStream((w, x) => x > 0 && x < 9 && w.FloaterAt(x, 0.2f) != null && w.FloaterAt(x, 0.6f) != null);
		Hop(Vector2.up);
		Assert.False(p.IsDead());
		Assert.Equal(water.Index(), p.SliceIndex());
		float x0 = p.transform.position.x;
		Host.Step();
		Assert.NotEqual(x0, p.transform.position.x);
		for (int n = 0; n < 900 && !p.IsDead(); n++) {
			Host.Step();
		}
		Assert.True(p.transform.position.x < -0.5f || p.transform.position.x > 9.5f);
		DiesAndMenuOpens();
		NoExceptions();
	}

	[Fact]
	public void HopIntoOpenWaterDrowns() {
		Start(3, false);
		StandBeforeStream((w, x) => w.FloaterAt(x, 0f) == null && w.FloaterAt(x, 0.5f) == null);
		Hop(Vector2.up);
		DiesAndMenuOpens();
		NoExceptions();
	}

	[Fact]
	public void HerderDamagesSquashingHerderCarAndPoisonPlantKill() {
		Start();
		Volume<Herder>(p.transform.position);
		Host.Step();
		Assert.Equal(4, GameData.playerHealth);
		Volume<PlayerHarmingVolume>(p.transform.position).damage = 1;
		Host.Step();
		Assert.Equal(3, GameData.playerHealth);
		Volume<Herder>(p.transform.position).doesSquash = true;
		Host.Step();
		DiesAndMenuOpens();

		Start();
		Object.Instantiate(PrefabFactory.Instance.regularVehiclePrefabs[0], p.transform.position, Quaternion.identity);
		Host.Step();
		Host.Step();
		Assert.True(p.IsDead());
		NoExceptions();
	}

	[Fact]
	public void ObstaclesAndTheFieldsEdgeBlockHops() {
		Start(1, false);
		Slice start = MapGenerator.Instance.SliceAt(0);
		Place(0, start);
		Hop(Vector2.left);
		Assert.Equal(new Vector3(0, 0, 0), Cell());
		Assert.True(p.transform.forward == Vector3.left);
		Place(9, start);
		Hop(Vector2.right);
		Assert.Equal(new Vector3(9, 0, 0), Cell());
		Slice row = FindSlice(s => !s.Walkable(3) && MapGenerator.Instance.SliceAt(s.Index() - 1) != null && MapGenerator.Instance.SliceAt(s.Index() - 1).Walkable(3));
		Place(3, MapGenerator.Instance.SliceAt(row.Index() - 1));
		Hop(Vector2.up);
		Assert.Equal(new Vector3(3, 0, row.Index() - 1), Cell());
		Assert.Equal(0, GameData.GetScore());
		NoExceptions();
	}

	[Fact]
	public void ScoreStartsAtZeroEachRunAndTopScoreIsKept() {
		Start();
		Hop(Vector2.up);
		Hop(Vector2.up);
		Hop(Vector2.up);
		p.Squash();
		Host.Run(2f);
		gc.OpenPlayMenu(true);
		Host.Step();
		Host.Step();
		p = MainPlayer.Instance;
		Assert.Equal(0, GameData.GetScore());
		Assert.Equal(3, GameData.GetTopScore());
		Assert.Equal(5, GameData.playerHealth);
		Hop(Vector2.up);
		Assert.Equal(1, GameData.GetScore());
		Assert.Equal(3, GameData.GetTopScore());
		NoExceptions();
	}
}
