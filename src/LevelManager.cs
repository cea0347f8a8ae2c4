/*
 * Holds the current level's markers and, on Start, activates the level object for iSelectedLevel
 * and then the game manager, so level data is registered before gameplay setup.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public static LevelManager Instance;

	public bool IsTesting = false;
 
	public int iLevelNo;
	public GameObject obj_GameManager;
	public Transform _posStar;
	public Transform _EndCamPos;
	public Transform _EndCarPos;

	public GameObject[] _Levels;

	public RCC_AIWaypointsContainer _navContainerLM;

	void Awake(){
		Instance = this;
	}
		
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

	void Start(){
		iLevelNo = getLevelNo();
		_Levels [iLevelNo].SetActive (true);
		obj_GameManager.SetActive (true);

	}

	int getLevelNo(){
		// Levels are 1-based; level 1 selects _Levels[0].
		return StaticVariables.iSelectedLevel - 1;	
	}


}
