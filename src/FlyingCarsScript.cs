/*
 * Flies the end car forward at 20 units a second while pitching it about world X, and starts both
 * animators on StateValue 1.
 */
using UnityEngine;

public class FlyingCarsScript : MonoBehaviour {

	public Animator Ai;

	public Animator Player;
	private bool mb_StartFlying = true;


	void Update () {
		this.transform.position += this.transform.forward * Time.deltaTime * 20;
		this.transform.Rotate (new Vector3 (-8 * Time.deltaTime, 0, 0), Space.World);
	}

	void Start(){
		Ai.SetInteger ("StateValue", 1);
		Player.SetInteger ("StateValue", 1);
	}
}
