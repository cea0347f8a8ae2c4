/*
 * Exercises the game end to end: each test loads a level and a car through Example.Load, plays
 * named step strings such as "wait:1", "break" or "finish" through Example.Play in order, then
 * checks the scene, the singletons, the static variables and the lines written to the console.
 * xUnit builds a new GameTests for every test, so the constructor clears PlayerPrefs, releases
 * both pedal flags and points Console at a fresh writer before each one. Test parallelization is
 * turned off for the assembly because all tests share this static state and the one Console. Small
 * helpers find the player or AI car and count exact console lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, run through the scene and the steps of the example.
/// </summary>
public class GameTests {
	/// <summary>
	/// Holds everything written through Console after the constructor redirects it, so messages
	/// such as "LevelFail" or ad calls can be counted.
	/// </summary>
	readonly StringWriter m_output = new StringWriter ();
	/// <summary>
	/// Collects the states handed to a button callback; an empty list means the callback never
	/// fired.
	/// </summary>
	readonly List<eBUTTON_CALL_STATE> m_callbacks = new List<eBUTTON_CALL_STATE> ();

	public GameTests () {
		// Clears saved progress so unlock counts and stored prices from an earlier test do not
		// carry over.
		PlayerPrefs.DeleteAll ();
		StaticVariables.b_IsMove = StaticVariables.b_IsBrake = false;
		System.Console.SetOut (m_output);
	}

	/// <summary>
	/// Level and car numbers are 1-based as passed; with no steps the scene is left just after
	/// loading.
	/// </summary>
	static void Run (int level, int car, params string[] steps) {
		Example.Load (level, car);
		foreach (string step in steps)
			Example.Play (step);
	}

	static CarController Car (bool isAICar) {
		// Single throws unless exactly one CarController matches, so each test expects one player
		// car and one AI car.
		return Object.FindObjectsOfType (typeof (CarController)).Cast<CarController> ().Single (car => car.isAICar == isAICar);
	}

	int Lines (string line) {
		// Whole trimmed lines must match, so "LevelFail" does not count inside a longer line, and
		// trimming also drops a trailing '\r'.
		return m_output.ToString ().Split ('\n').Count (l => l.Trim () == line);
	}

	[Fact]
	public void StartingALevelPlacesTheSelectedCarAndSetsItsChainLimits () {
		Run (5, 3);
		// Exactly one level object is active, and for level 5 it is _Levels[4], since the list is
		// 0-based.
		Assert.Equal (new[] { true }, LevelManager.Instance._Levels.Where (level => level.activeSelf).Select (level => level == LevelManager.Instance._Levels[4]));
		Transform player = Car (false).transform;
		Assert.Equal (LevelManager.Instance._Levels[4].GetComponent<LevelData> ()._PlayerPos.position, player.position);
		Assert.Equal ("Car3(Clone)", player.parent.gameObject.name);
		Assert.Same (player.GetComponentInChildren<CameraRotationScripts> ().transform, Object.FindObjectOfType<RCC_Camera> ().playerCar);
		// The joint limits are checked only after a second of play, not right after loading.
		Example.Play ("wait:1");
		Assert.All (player.parent.GetComponentsInChildren<CharacterJoint> (), joint => Assert.Equal ((210000f, 201000f), (joint.breakForce, joint.breakTorque)));
	}

	[Theory]
	[InlineData (2, 15, 0, 0)]
	[InlineData (3, 250, 15, 750)]
	public void CarsAreTunedByLevel (int level, float maxSpeed, float aiStartSpeed, float playerTorque) {
		Run (level, 1);
		var player = Car (false).GetComponent<RCC_CarControllerV3> ();
		var ai = Car (true).GetComponent<RCC_CarControllerV3> ();
		// Both cars share one top speed: 15 in level 2, 250 in level 3.
		Assert.Equal ((maxSpeed, maxSpeed), (player.maxspeed, ai.maxspeed));
		Assert.Equal (aiStartSpeed, ai.GetComponent<RCC_AICarController> ().maximumSpeed);
		Assert.Equal ((playerTorque, 0f), (player.engineTorque, ai.engineTorque));
		if (level > 2)
			Assert.Equal ((3500f, 5000f, 1000f), (player.brakeTorque, player.maxEngineRPM, player.minEngineRPM));
	}

	[Fact]
	public void InTheFirstLevelsThePedalsDriveTheAICar () {
		// Holding move raises the AI car's limit to 12; a second after release it has fallen to
		// between 1 and 11, and braking puts the AI in its brake zone.
		Run (1, 1, "move:on", "wait:0.5");
		var ai = Car (true).GetComponent<RCC_AICarController> ();
		Assert.Equal (12, ai.maximumSpeed);
		Example.Play ("move:off");
		Example.Play ("wait:1");
		Assert.InRange (ai.maximumSpeed, 1, 11);
		Example.Play ("brake:on");
		Example.Play ("wait:0.1");
		Assert.True (ai.inBrakeZone);
	}

	[Fact]
	public void FromLevelThreeTheAICarSpeedsUpInStepsUpTo35 () {
		Run (3, 1);
		var ai = Car (true).GetComponent<RCC_AICarController> ();
		float speed = ai.maximumSpeed, changedAt = 0;
		// Steps single frames up to 200 seconds of game time and checks every change: each rise is
		// 1 to 2, the first comes 3 to 8.05 seconds after start, later ones 4.95 to 8.05 seconds
		// apart, ending at 35.
		while (Time.time < 200) {
			Engine.Run (Engine.FrameTime);
			if (ai.maximumSpeed != speed) {
				Assert.InRange (ai.maximumSpeed - speed, 1, 2);
				Assert.InRange (Time.time - changedAt, changedAt == 0 ? 3 : 4.95f, 8.05f);
				speed = ai.maximumSpeed;
				changedAt = Time.time;
			}
		}
		Assert.Equal (35, speed);
	}

	[Fact]
	public void ThePlayerCarAtTheEndPointCompletesTheLevel () {
		// The AI reaching the end leaves the game running; the player finishing ends it, removes
		// the cars and unlocks level 4 after level 3.
		Run (3, 2, "finish:ai");
		Assert.Equal (eGAMESTATE.GamePlay, StaticVariables.mGameState);
		Example.Play ("finish");
		Assert.Equal (eGAMESTATE.None, StaticVariables.mGameState);
		Assert.Null (Object.FindObjectOfType<CarController> ());
		Assert.True (GameController.Instance.obj_EndCamera.activeSelf);
		Assert.True (UIHandler.Instance.obj_LevelCompletePanel.activeSelf);
		Assert.Equal (4, StaticVariables.iUnlockedLevels);
		Assert.Equal (1, Lines ("MyAdsManager.LevelCompAd(3)"));
		Example.Play ("wait:0.5");
		Assert.Equal (1, Object.FindObjectOfType<FlyingCarsScript> ().Player.GetInteger ("StateValue"));
		// Three firework clones exist half a second after the win, and none are left two seconds
		// later.
		Assert.Equal (3, Object.FindObjectsOfType (typeof (Transform)).Cast<Transform> ().Count (t => t.gameObject.name == "FireWorks(Clone)"));
		Example.Play ("wait:2");
		Assert.Null (GameObject.Find ("FireWorks(Clone)"));
	}

	[Theory]
	[InlineData (15, 15)]
	[InlineData (3, 10)]
	public void WinningNeverUnlocksPastTheLastLevelNorLowersTheCount (int level, int unlocked) {
		// Level 15 with 15 unlocked stays at 15, and level 3 with 10 unlocked stays at 10 rather
		// than dropping to 4.
		StaticVariables.iUnlockedLevels = unlocked;
		Run (level, 1, "finish");
		Assert.Equal (unlocked, StaticVariables.iUnlockedLevels);
	}

	[Fact]
	public void ABrokenChainFailsTheLevelOnce () {
		Run (3, 1, "break");
		Assert.True (UIHandler.Instance.obj_LevelFailPanel.activeSelf);
		Assert.All (new[] { Car (false), Car (true) }, car => Assert.Equal ((true, false), (car.obj_FireEffects.activeInHierarchy, car.GetComponent<RCC_CarControllerV3> ().canControl)));
		// The "LevelFail" line appears between 1.9 and 2.1 seconds after the break.
		Example.Play ("wait:1.9");
		Assert.Equal (0, Lines ("LevelFail"));
		Example.Play ("wait:0.2");
		Assert.Equal (1, Lines ("LevelFail"));
		// A second break and a later finish add a second "DroneBlast" but no second fail ad and no
		// complete panel.
		Example.Play ("break");
		Example.Play ("finish");
		Assert.Equal ((2, 1), (Lines ("DroneBlast"), Lines ("MyAdsManager.LevelFailAd(3)")));
		Assert.False (UIHandler.Instance.obj_LevelCompletePanel.activeSelf);
	}

	[Theory]
	[InlineData (1, "checkpoint:1 checkpoint:2 break resume wait:0.5", "CheckPoint2", 0.25f, 20)]
	[InlineData (4, "break resume wait:0.5", "StartPoint", 0.65f, 0)]
	[InlineData (1, "checkpoint:1 break resume wait:0.5 break resume wait:0.5", "CheckPoint1", 0.25f, 10)]
	public void ResumeRebuildsTheCarAtTheLastCheckPoint (int car, string steps, string point, float raise, int wayPoint) {
		// Steps arrive as one space-separated string. The car must sit at the named point raised
		// by raise, with a world y of raise, so each point lies at y 0; the AI waypoint is 10
		// after check point 1, 20 after check point 2, 0 from the start.
		Run (3, car, steps.Split (' '));
		Assert.Equal (eGAMESTATE.GamePlay, StaticVariables.mGameState);
		Assert.False (UIHandler.Instance.obj_LevelFailPanel.activeSelf);
		Vector3 position = Car (false).transform.position;
		Assert.Equal (GameObject.Find (point).transform.position + new Vector3 (0, raise, 0), position);
		Assert.Equal (raise, position.y, 3);
		Assert.Equal (wayPoint, Car (true).GetComponent<RCC_AICarController> ().currentWaypoint);
	}

	[Fact]
	public void PauseMakesEveryCarKinematicUntilUnpaused () {
		Run (3, 1, "pause");
		Rigidbody[] bodies = { Car (false).GetComponent<Rigidbody> (), Car (true).GetComponent<Rigidbody> () };
		Assert.All (bodies, body => Assert.True (body.isKinematic));
		Example.Play ("unpause");
		Assert.All (bodies, body => Assert.False (body.isKinematic));
	}

	[Fact]
	public void AButtonCallbackFiresOnceThroughReturnWithTheSavedState () {
		Run (3, 1);
		// The callback is held until OnReturn; the second OnReturn adds nothing, so it fires once.
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack1, m_callbacks.Add);
		Assert.Empty (m_callbacks);
		ExternalInterfaceHandler.Instance.OnReturn ();
		ExternalInterfaceHandler.Instance.OnReturn ();
		Assert.Equal (new[] { eBUTTON_CALL_STATE.CoinPack1 }, m_callbacks);
	}

	[Theory]
	[InlineData (eBUTTON_CALL_STATE.RewardVideoAds, new[] { eBUTTON_CALL_STATE.RewardVideoAds })]
	[InlineData (eBUTTON_CALL_STATE.CharacterUnlockVideoAds, new[] { eBUTTON_CALL_STATE.CharacterUnlockVideoAds })]
	[InlineData (eBUTTON_CALL_STATE.CoinVideoAds, new eBUTTON_CALL_STATE[0])]
	public void RewardVideosAnswerWithTheirButtonOnce (eBUTTON_CALL_STATE button, eBUTTON_CALL_STATE[] expected) {
		Run (3, 1);
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (button, m_callbacks.Add);
		ExternalInterfaceHandler.Instance.OnReturn ();
		Assert.Equal (expected, m_callbacks);
	}

	[Fact]
	public void ABuyButtonShowsThePriceStoredUnderItsProductId () {
		Run (3, 1);
		// Button 3 shows the price saved under "coins_1"; button 4 finds no stored price and shows
		// "Buy".
		PlayerPrefs.SetString ("coins_1", "$0.99");
		Assert.Equal ("$0.99", ExternalInterfaceHandler.Instance.getStringForBuyButtons (3));
		Assert.Equal ("Buy", ExternalInterfaceHandler.Instance.getStringForBuyButtons (4));
	}

	[Theory]
	[InlineData ("ads:GamePlay", "MyAdsManager.IngameAd(7)")]
	[InlineData ("ads:Menu", "MyAdsManager.MenuAd(7)")]
	public void AnAdsStateReachesTheLayerWithTheLevelNumber (string step, string line) {
		// Level 7 appears as the argument of the ad call that matches the state.
		Run (7, 1, step);
		Assert.Equal (1, Lines (line));
	}

	[Fact]
	public void SigningInHidesTheSignInButtonAndSigningOutShowsIt () {
		Run (3, 1, "press:SignIn");
		Assert.False (MenuHandler.Instance.obj_SignInButton.activeSelf);
		Example.Play ("signout");
		Assert.True (MenuHandler.Instance.obj_SignInButton.activeSelf);
	}

	[Fact]
	public void NoEffectPlaysWithTheSoundOff () {
		// With the sound status at 0, neither the blast nor the fail line is written, even three
		// seconds after a break.
		StaticVariables.iSoundStatus = 0;
		Run (3, 1, "break", "wait:3");
		Assert.Equal ((0, 0), (Lines ("DroneBlast"), Lines ("LevelFail")));
	}
}
