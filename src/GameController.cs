/*
 * Runs a level: spawns the selected car at the level's start marker, points the RCC camera at it,
 * and later sets break limits on its character joints. On resume it respawns the car at a
 * checkpoint and resets the AI car's waypoint; on level end it plays the complete or fail
 * cinematic and hands off to UIHandler. Car selection is 1-based, indexing _cars and _FlyingCars
 * by iSelectedCar minus one.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public static GameController Instance;

	public GameObject[] _cars;
	public GameObject[] _FlyingCars;

	public GameObject obj_EndCamera;

	private CharacterJoint[] _jointsInGame;
	private GameObject _EnabledCar;
	private RCC_Camera _scrCamera;
	private int _wayPointNo =0;
	private Transform _resumePt;

	void OnEnable(){
		if(Instance == null){
			Instance = this;
		}
	}

	void OnDisbale(){
		if (Instance) {
			Instance = null;
		}
	}

	void Awake(){
		StaticVariables.mGameState = eGAMESTATE.GamePlay;
		Instance = this;
		// LevelData must already have set _posStar, which holds because LevelManager activates the
		// level before this object.
		SetCarData (LevelManager.Instance._posStar);
	}

	void SetCarData(Transform _posObj){
		_EnabledCar = Instantiate (_cars[StaticVariables.iSelectedCar - 1],_posObj.position,_posObj.rotation);
		_EnabledCar.SetActive (true);

		_scrCamera = GameObject.FindObjectOfType<RCC_Camera> ();
		// The camera follows the child carrying CameraRotationScripts, not the car root.
		_scrCamera.playerCar = _EnabledCar.GetComponentInChildren<CameraRotationScripts>().transform;

		_jointsInGame = _EnabledCar.GetComponentsInChildren<CharacterJoint> ();

	}

	void Start ()
	{
		Invoke ("SetJointAfterDelay", 1.0f);
	}

	void SetJointAfterDelay(){
		foreach (CharacterJoint _cJoint in _jointsInGame) {
			// Limits rise with the car number: car 1 gets 200000 force and torque, car 3 gets
			// 210000 force and 201000 torque.
			_cJoint.breakForce = 200000 + (StaticVariables.iSelectedCar - 1) * 5000;
			_cJoint.breakTorque = 200000 + (StaticVariables.iSelectedCar - 1) * 500;
		}
	}

	public void OnResumeGameSuccess(Transform posObj){
		_resumePt = posObj;
		Invoke ("ResumeAfterDelay", 0.2f);
	}

	void ResumeAfterDelay(){
		var _CarToBeDestroy = _EnabledCar;

		var _AICar = GameObject.Find ("CarAI");
		_wayPointNo = _AICar.GetComponent<RCC_AICarController> ().currentWaypoint;
		// The waypoint used for the AI is the one stored on the resume point.
		_wayPointNo = _resumePt.GetComponent<WayPointReference>()._wayPointNo;
		
		float _PosMod = 0.25f;
		// Car 4 spawns 0.65 higher instead of 0.25.
		if (StaticVariables.iSelectedCar == 4){
			_PosMod += 0.4f;
		}



		// The resume point is raised only while the car spawns there, so every resume on it spawns at
		// the same height.
		Vector3 _resumePos = _resumePt.position;
		_resumePt.position = new Vector3 (_resumePt.position.x,_resumePt.position.y + _PosMod,_resumePt.position.z);
		SetCarData (_resumePt);
		_resumePt.position = _resumePos;
		// New joints get their limits after 0.1 s, as the first spawn did after 1 s.
		Invoke ("SetJointAfterDelay", 0.1f);
		Destroy (_CarToBeDestroy);
		Destroy (_AICar);

		StaticVariables.mGameState = eGAMESTATE.GamePlay;

		// SetPoint looks up CarAI by name 0.1 s later, after the old AI object has been destroyed.
		Invoke ("SetPoint", 0.1f);
	}

	void SetPoint() {
		var _AICarScript = GameObject.Find ("CarAI").GetComponent<RCC_AICarController> ();
		_AICarScript.SetCurrentWayPoint (_wayPointNo);
	}

	public void ShowLevelFail(){
		SetLFCinematic ();
		UIHandler.Instance.ShowLevelFail ();
	}

	public void ShowLevelComplete(){
		SetLCCinematic ();
		UIHandler.Instance.ShowLevelComplete ();
	}

	public void OnPause ()
	{
		CarController[] _allCars = GameObject.FindObjectsOfType (typeof(CarController)) as CarController[];
		foreach (CarController _car in _allCars) {
			_car.OnPause (true);
		}
	}

	public void OnResume ()
	{
		CarController[] _allCars = GameObject.FindObjectsOfType (typeof(CarController)) as CarController[];
		foreach (CarController _car in _allCars) {
			_car.OnPause (false);
		}
	}

	void SetLCCinematic ()
	{
		StartCoroutine(FindObjectOfType<EndPointScript>().waitforblast ());

		GameObject.FindObjectOfType<CameraRotationScripts>().OnLevelComplete();
		CarController[] _allCars = GameObject.FindObjectsOfType (typeof(CarController)) as CarController[];
		foreach (CarController _car in _allCars) {
			
			// The parent object is hidden along with the car before the flying car is spawned.
			if (_car.transform.parent != null) {
				_car.transform.parent.gameObject.SetActive (false);
			}

			_car.gameObject.SetActive (false);
		}

		StartCarFlying ();
	}

	void SetLFCinematic ()
	{
		GameObject.FindObjectOfType<CameraRotationScripts>().OnLevelFailed();
		CarController[] _allCars = GameObject.FindObjectsOfType (typeof(CarController)) as CarController[];
		// Every car runs its fail effects and loses control.
		foreach (CarController _car in _allCars) {
			_car.OnLF ();
		}
	}

	void StartCarFlying(){
		GameObject _EndCar = Instantiate (_FlyingCars [StaticVariables.iSelectedCar - 1],LevelManager.Instance._EndCarPos.position,LevelManager.Instance._EndCarPos.rotation);
		_EndCar.SetActive (true);

		obj_EndCamera.SetActive (true);
		obj_EndCamera.transform.position = LevelManager.Instance._EndCamPos.position;
		obj_EndCamera.transform.rotation = LevelManager.Instance._EndCamPos.rotation;
	}

}
