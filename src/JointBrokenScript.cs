/*
 * Turns any joint break on this object into a chain-break call on every CarController, caching the
 * list at the first break.
 */
using UnityEngine;

public class JointBrokenScript : MonoBehaviour {

	private CarController[] _carControllerScripts;

	void OnJointBreak(float breakForce) {
		if (_carControllerScripts == null)
			_carControllerScripts = GameObject.FindObjectsOfType (typeof(CarController)) as CarController[];

		foreach (CarController _CarControllerScript in _carControllerScripts) {
			_CarControllerScript.OnChainBroke ();
		}
	}
}
