using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for one gameplay scene. It builds the scene's objects from the game's
/// classes, runs its frames and delivers what physics and button clicks would.
/// Usage: LEVEL CAR STEP...
/// </summary>
public static class Example {

	public static void Main (string[] args) {
		if (args.Length < 2) {
			Debug.Log ("usage: LEVEL(1-15) CAR(1-7) STEP...");
			return;
		}
		Load (int.Parse (args[0]), int.Parse (args[1]));
		Debug.Log (Status ());
		foreach (string step in args.Skip (2)) {
			Debug.Log ("> " + step);
			Play (step);
			Debug.Log (Status ());
		}
	}

	/// <summary>
	/// Selects the level and car as the menu would, builds the scene and runs its first frames.
	/// </summary>
	public static void Load (int level, int car) {
		Engine.Reset ();
		StaticVariables.iSelectedLevel = level;
		StaticVariables.iSelectedCar = car;

		Make ("MainCamera", null).AddComponent<RCC_Camera> ();
		var ui = Make ("UI", null).AddComponent<UIHandler> ();
		ui.obj_LevelCompletePanel = Make ("LevelCompletePanel", ui.transform, false);
		ui.obj_LevelFailPanel = Make ("LevelFailPanel", ui.transform, false);
		var sounds = Make ("Sounds", null).AddComponent<SoundsHandler> ();
		sounds._audioSource = sounds.gameObject.AddComponent<AudioSource> ();
		sounds._effectClips = System.Enum.GetNames (typeof (eEffectSoundSource)).Select (clip => new AudioClip { name = clip }).ToArray ();
		var menu = Make ("Menu", null).AddComponent<MenuHandler> ();
		menu.obj_SignInButton = Make ("SignInButton", menu.transform);
		var ads = Make ("AdsLayer", null);
		ads.AddComponent<MyAdsManager> ();
		ads.AddComponent<SocialButtonEvents> ();
		ads.AddComponent<AdsManager> ().productIds = new[] { "unlock_levels", "unlock_cars", "unlock_all", "coins_1", "coins_2", "coins_3", "coins_4", "coins_5" }
			.Select (id => new AdsManager.Product { id = id }).ToArray ();

		var game = Make ("GameManager", null, false).AddComponent<GameController> ();
		game.obj_EndCamera = Make ("EndCamera", null, false);
		game._cars = Enumerable.Range (1, 7).Select (MakeCar).ToArray ();
		game._FlyingCars = Enumerable.Range (1, 7).Select (MakeFlyingCar).ToArray ();

		var levels = Make ("LevelManager", null).AddComponent<LevelManager> ();
		levels.obj_GameManager = game.gameObject;
		levels._Levels = Enumerable.Range (1, StaticVariables.iTotalLevels).Select (MakeLevel).ToArray ();
		Engine.Run (0.1f);
	}

	static GameObject Make (string name, Transform parent, bool active = true, float x = 0, float y = 0, float z = 0) {
		var obj = new GameObject (name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3 (x, y, z);
		obj.SetActive (active);
		return obj;
	}

	/// <summary>
	/// A level 1000 units from the last: start point, three checkpoints every 100 units, end point at 400.
	/// </summary>
	static GameObject MakeLevel (int levelNo) {
		var level = Make ("Level" + levelNo, null, false, levelNo * 1000);
		var data = level.AddComponent<LevelData> ();
		data._PlayerPos = Make ("StartPoint", level.transform).AddComponent<WayPointReference> ().transform;
		data._EndCameraPos = Make ("EndCameraPoint", level.transform, true, 10, 5, 380).transform;
		data._EndCarPos = Make ("EndCarPoint", level.transform, true, 0, 1, 410).transform;
		for (int i = 1; i <= 3; i++) {
			var checkPoint = Make ("CheckPoint" + i, level.transform, true, 0, 0, i * 100);
			checkPoint.tag = "CheckPoint";
			checkPoint.AddComponent<Collider> ();
			checkPoint.AddComponent<WayPointReference> ()._wayPointNo = i * 10;
		}
		var endPoint = Make ("EndPoint", level.transform, true, 0, 0, 400);
		endPoint.tag = "EndPoint";
		endPoint.AddComponent<Collider> ();
		var blast = endPoint.AddComponent<EndPointScript> ();
		blast.blastobj = Make ("BlastPoints", endPoint.transform).transform;
		for (int i = -1; i <= 1; i++)
			Make ("BlastPoint", blast.blastobj, true, i * 5);
		blast._FireWorksPrefab = Make ("FireWorks", endPoint.transform, true, 0, -50);
		return level;
	}

	/// <summary>
	/// The player car and the AI car named CarAI, joined by a chain link.
	/// </summary>
	static GameObject MakeCar (int carNo) {
		var root = Make ("Car" + carNo, null, false);
		var player = MakeCarBody ("PlayerCar", root.transform, false, 0);
		Make ("CameraPivot", player.transform, true, 0, 2, -6).AddComponent<CameraRotationScripts> ();
		MakeCarBody ("CarAI", root.transform, true, 8).AddComponent<RCC_AICarController> ();
		var link = Make ("ChainLink", root.transform, true, 0, 0, 4);
		link.AddComponent<CharacterJoint> ();
		link.AddComponent<JointBrokenScript> ();
		return root;
	}

	static GameObject MakeCarBody (string name, Transform root, bool isAICar, float z) {
		var body = Make (name, root, true, 0, 0, z);
		body.AddComponent<RCC_CarControllerV3> ();
		body.AddComponent<Rigidbody> ();
		var car = body.AddComponent<CarController> ();
		car.isAICar = isAICar;
		car.obj_FireEffects = Make ("FireEffects", body.transform, false);
		return body;
	}

	static GameObject MakeFlyingCar (int carNo) {
		var flying = Make ("FlyingCar" + carNo, null, false).AddComponent<FlyingCarsScript> ();
		flying.Ai = Make ("AiCarModel", flying.transform).AddComponent<Animator> ();
		flying.Player = Make ("PlayerCarModel", flying.transform).AddComponent<Animator> ();
		return flying.gameObject;
	}

	/// <summary>
	/// Plays one step of a run: frames, a pedal, a trigger or a joint break as physics delivers them, or a button.
	/// </summary>
	public static void Play (string step) {
		string[] parts = step.Split (':');
		string arg = parts.Length > 1 ? parts[1] : "";
		var bridge = ExternalInterfaceHandler.Instance;
		switch (parts[0]) {
		case "wait" when float.TryParse (arg, out float seconds): Engine.Run (seconds); break;
		case "move": UIHandler.Instance.OnMovePedal (arg == "on"); break;
		case "brake": UIHandler.Instance.OnBrakePedal (arg == "on"); break;
		case "checkpoint": Enter (PlayerCar, "CheckPoint" + arg); break;
		case "finish": Enter (arg == "ai" ? GameObject.Find ("CarAI") : PlayerCar, "EndPoint"); break;
		case "break": Object.FindObjectOfType<JointBrokenScript> ()?.gameObject.SendMessage ("OnJointBreak", 0f); break;
		case "resume": UIHandler.Instance.OnResumeButton (); break;
		case "pause": GameController.Instance.OnPause (); break;
		case "unpause": GameController.Instance.OnResume (); break;
		case "press" when System.Enum.TryParse (arg, out eBUTTON_CALL_STATE button):
			// The sign-in and leaderboard buttons stand last in the enum.
			if (button >= eBUTTON_CALL_STATE.SignIn)
				bridge.OnPGSRelatedCalls (button, parts.Length > 2 ? int.Parse (parts[2]) : 0);
			else
				bridge.OnExternalCallFromGame (button, state => Debug.Log ("callback: " + state));
			break;
		case "ads" when System.Enum.TryParse (arg, out eADS_STATE adsState): bridge.OnAdsRelatedCalls (adsState); break;
		case "label" when int.TryParse (arg, out int buttonId): Debug.Log ("label: " + bridge.getStringForBuyButtons (buttonId)); break;
		case "toast": bridge.ShowToastMsg (step.Substring (6)); break;
		case "signout": bridge.OnSignedOutResponse (); break;
		case "return": bridge.OnReturn (); break;
		default: Debug.Log ("Step not known: " + step); break;
		}
	}

	/// <summary>
	/// The car that the camera follows.
	/// </summary>
	static GameObject PlayerCar {
		get { return Object.FindObjectOfType<RCC_Camera> ().playerCar.parent.gameObject; }
	}

	static void Enter (GameObject car, string pointName) {
		var point = GameObject.Find (pointName);
		if (car && point)
			car.SendMessage ("OnTriggerEnter", point.GetComponent<Collider> ());
	}

	/// <summary>
	/// One line read from the scene's objects.
	/// </summary>
	public static string Status () {
		var ai = GameObject.Find ("CarAI");
		var joint = Object.FindObjectOfType<CharacterJoint> ();
		var ui = UIHandler.Instance;
		return string.Format ("t={0:F2} state={1} player={2} aiMaxSpeed={3} joint={4} panel={5} unlocked={6} flyingCar={7} endCamera={8} signIn={9}",
			Time.time, StaticVariables.mGameState, PlayerCar.transform.position,
			ai ? ai.GetComponent<RCC_AICarController> ().maximumSpeed.ToString ("F2") : "hidden",
			joint ? joint.breakForce + "/" + joint.breakTorque : "hidden",
			ui.obj_LevelCompletePanel.activeSelf ? "complete" : ui.obj_LevelFailPanel.activeSelf ? "failed" : "none",
			StaticVariables.iUnlockedLevels, Object.FindObjectOfType<FlyingCarsScript> () != null,
			GameController.Instance.obj_EndCamera.activeSelf, MenuHandler.Instance.obj_SignInButton.activeSelf);
	}
}
