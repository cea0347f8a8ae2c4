using UnityEngine;

/// <summary>
/// The gameplay screens: result panels, the resume button and the pedals.
/// </summary>
public class UIHandler : MonoBehaviour {
	public static UIHandler Instance;

	public GameObject obj_LevelCompletePanel;
	public GameObject obj_LevelFailPanel;

	private Transform _lastCheckPoint;

	void Awake(){
		Instance = this;
	}

	public void UpdateCheckPoint(Transform _checkPoint){
		_lastCheckPoint = _checkPoint;
	}

	/// <summary>
	/// Unlocks the next level unless it is unlocked already or the level won was the last.
	/// </summary>
	public void ShowLevelComplete(){
		obj_LevelCompletePanel.SetActive (true);
		if (StaticVariables.iSelectedLevel < StaticVariables.iTotalLevels && StaticVariables.iUnlockedLevels <= StaticVariables.iSelectedLevel) {
			StaticVariables.iUnlockedLevels = StaticVariables.iSelectedLevel + 1;
		}
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.LevelComplete);
	}

	public void ShowLevelFail(){
		obj_LevelFailPanel.SetActive (true);
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.LevelFailed);
	}

	/// <summary>
	/// The failed panel's resume button: the game resumes once the resume video has been watched.
	/// </summary>
	public void OnResumeButton(){
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.ResumeVideoAds, OnResumeVideoCallback);
	}

	/// <summary>
	/// Resumes at the last checkpoint passed, or at the level's start point before any.
	/// </summary>
	void OnResumeVideoCallback(eBUTTON_CALL_STATE _btnState){
		if (_btnState != eBUTTON_CALL_STATE.ResumeVideoAds)
			return;

		obj_LevelFailPanel.SetActive (false);
		GameController.Instance.OnResumeGameSuccess (_lastCheckPoint ? _lastCheckPoint : LevelManager.Instance._posStar);
	}

	/// <summary>
	/// The move pedal: the AI car of levels 1 and 2 drives while it is held.
	/// </summary>
	public void OnMovePedal(bool _isHeld){
		StaticVariables.b_IsMove = _isHeld;
	}

	/// <summary>
	/// The brake pedal: the AI car of levels 1 and 2 brakes while it is held.
	/// </summary>
	public void OnBrakePedal(bool _isHeld){
		StaticVariables.b_IsBrake = _isHeld;
	}
}
