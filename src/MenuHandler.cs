using UnityEngine;

public class MenuHandler : MonoBehaviour {
	public static MenuHandler Instance;

	public GameObject obj_SignInButton;

	void Awake(){
		Instance = this;
	}

	public void SignInResponse(){
		obj_SignInButton.SetActive (false);
	}

	public void SignOutCall(){
		obj_SignInButton.SetActive (true);
	}
}
