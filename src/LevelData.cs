/*
 * On Awake, copies this level's spawn, end-camera, end-car and waypoint markers into LevelManager
 * for GameController to read.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
	public Transform _PlayerPos;
	public Transform _EndCameraPos;
	public Transform _EndCarPos;
	public RCC_AIWaypointsContainer _navContainer;

	void Awake(){
		LevelManager.Instance._posStar = _PlayerPos;
		LevelManager.Instance._EndCamPos = _EndCameraPos;
		LevelManager.Instance._EndCarPos = _EndCarPos;
		LevelManager.Instance._navContainerLM = _navContainer;
	}

}
