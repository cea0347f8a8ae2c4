/*
 * Stores the waypoint index GameController reads when resuming here.
 */
using UnityEngine;

public class WayPointReference : MonoBehaviour {

	public int _wayPointNo;
}
