/*
 * Drives the level-end camera with iTween in local space: on failure a 10 s slide to z 4 and turn
 * to y -175, on completion a 3 s rise and pull-back.
 */
using UnityEngine;

public class CameraRotationScripts : MonoBehaviour {

	public void OnLevelFailed(){
		iTween.MoveTo(this.gameObject,iTween.Hash("z",4,"islocal",true,"time",10.0f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(this.gameObject,iTween.Hash("y",-175,"islocal",true,"time",10.0f,"easetype",iTween.EaseType.linear));
		// The fail sound is delayed 2 s into the camera move.
		Invoke("SoundCheck", 2.0f);
	}

	void SoundCheck(){
		if(SoundsHandler.Instance)
			SoundsHandler.Instance.OnPlayEffect( eEffectSoundSource.LevelFail );
	}

	public void OnLevelComplete(){
		if(SoundsHandler.Instance)
			SoundsHandler.Instance.OnPlayEffect( eEffectSoundSource.LevelComplete );

		iTween.MoveTo(this.gameObject,iTween.Hash("z",-8,"y",4f,"islocal",true,"time",3.0f,"easetype",iTween.EaseType.linear));
	}
}
