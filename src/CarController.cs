/*
 * Tunes each car's RCC controller for the level at start, gives AI cars a speed cap that climbs
 * every few seconds, and turns trigger hits and chain breaks into level complete or fail calls. On
 * levels 1 and 2 the AI car is driven by the shared b_IsMove and b_IsBrake flags. The game-state
 * check before each end call means only the first end event in a run counts.
 */
using UnityEngine;

using System.Collections;

public class CarController : MonoBehaviour
{
	[Header ("AI Related:")]
	public bool isAICar = false;

	private RCC_AICarController _AICarScript;

	float m_fRandomVariationTime;
	private RCC_CarControllerV3 _carControllerScript;

	public GameObject obj_FireEffects;
	private Vector3 _velocity;
	private float _fCarSpeed = 15.0f;

	void Start ()
	{
		_carControllerScript = this.GetComponent<RCC_CarControllerV3> ();

		if (isAICar) {
			_AICarScript = this.GetComponent<RCC_AICarController> ();
			SetDifficultyBasedOnLevels ();

			// On levels 1 and 2 the AI car starts stopped and waits for b_IsMove.
			if (StaticVariables.iSelectedLevel <= 2){
				_fCarSpeed = 0;
			}
			_AICarScript.maximumSpeed = _fCarSpeed;
		}

		if (StaticVariables.iSelectedLevel <= 2) {
			_carControllerScript.maxspeed = 15.0f;
		} else {
			_carControllerScript.maxspeed = 250.0f;
		}

		if (StaticVariables.iSelectedLevel > 2) {
			if (!isAICar) {
				_carControllerScript.engineTorque = 750.0f;
				_carControllerScript.brakeTorque = 3500.0f;
				_carControllerScript.maxEngineRPM = 5000.0f;
				_carControllerScript.minEngineRPM = 1000.0f;
			}
		}
	}

	void Update ()
	{
		if (!isAICar)
			return;

		if (StaticVariables.iSelectedLevel <= 2) {
			_AICarScript.maximumSpeed = _fCarSpeed;
			_AICarScript.inBrakeZone = StaticVariables.b_IsBrake;

			if (!StaticVariables.b_IsMove && _fCarSpeed > 0) {
				// Lerp by deltaTime eases the cap toward zero; at 60 fps a cap of 12 becomes 11.8
				// after one frame.
				_fCarSpeed = Mathf.Lerp (_fCarSpeed, 0, Time.deltaTime);
			} else if (StaticVariables.b_IsMove && _fCarSpeed < 12) {
				_fCarSpeed = 12;
			}
		}
	}

	void SetDifficultyBasedOnLevels (){
		m_fRandomVariationTime = Random.Range (3.0f, 5.0f);
		StartCoroutine (ChangeAfterDelay ());
	}

	IEnumerator ChangeAfterDelay() {
		// The first wait is 3 to 5 s; every later wait is 5 to 8 s.
		yield return new WaitForSeconds(m_fRandomVariationTime);

		m_fRandomVariationTime = Random.Range (5.0f, 8.0f);
		// Integer Random.Range excludes its upper bound, so each step adds 1 or 2, up to the 35
		// cap.
		if (StaticVariables.b_IsMove || StaticVariables.iSelectedLevel > 2) 
			_fCarSpeed = _fCarSpeed + Random.Range(1,3);
		
		if (_fCarSpeed > 35.0f)
			_fCarSpeed = 35.0f;

		_AICarScript.maximumSpeed = _fCarSpeed;

		// Each run starts a fresh coroutine, so raises continue for as long as this component runs
		// coroutines.
		StartCoroutine (ChangeAfterDelay());
	}

	void OnTriggerEnter (Collider _col)
	{
		if (StaticVariables.mGameState != eGAMESTATE.GamePlay)
			return;
		
		
		if (_col.CompareTag ("EndPoint") && !isAICar) {
			// Clearing the state first stops later triggers and chain breaks from firing a second
			// end.
			StaticVariables.mGameState = eGAMESTATE.None;
			GameController.Instance.ShowLevelComplete ();
		} else if (_col.CompareTag ("CheckPoint") && !isAICar) {
			UIHandler.Instance.UpdateCheckPoint (_col.transform);
		}
	}

	public void OnChainBroke ()
	{
		if (StaticVariables.mGameState != eGAMESTATE.GamePlay)
			return;
		
		StaticVariables.mGameState = eGAMESTATE.None;
		GameController.Instance.ShowLevelFail ();
	}

	public void OnLC ()
	{
		if(isAICar)
			_AICarScript.maximumSpeed = 3.0f;

		_carControllerScript.canControl = false;
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody> ();
		foreach (Rigidbody body in bodies) {
			body.drag = 1;
		}

		GetComponent<Rigidbody> ().drag = 1;
	}

	public void OnLF ()
	{
		if(SoundsHandler.Instance)
			SoundsHandler.Instance.OnPlayEffect( eEffectSoundSource.DroneBlast );
		
		obj_FireEffects.SetActive (true);
		OnLC ();
	}

	public void OnPause (bool isPause)
	{
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = isPause;
	}
}
