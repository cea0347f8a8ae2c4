// Stand-in for the Realistic Car Controller asset: the fields that the game sets and reads; no vehicle physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public float maxspeed;
	public float engineTorque;
	public float brakeTorque;
	public float maxEngineRPM;
	public float minEngineRPM;
	public bool canControl = true;
}

public class RCC_AICarController : MonoBehaviour {
	public float maximumSpeed;
	public bool inBrakeZone;
	public int currentWaypoint;

	public void SetCurrentWayPoint (int index) {
		currentWaypoint = index;
	}
}

public class RCC_Camera : MonoBehaviour {
	public Transform playerCar;
}

public class RCC_AIWaypointsContainer : MonoBehaviour { }
