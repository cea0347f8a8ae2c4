/*
 * Spawns a fireworks prefab at each child of blastobj, 0.1 s apart, destroying each copy after 2
 * s.
 */
using UnityEngine;
using System.Collections;

public class EndPointScript : MonoBehaviour {

	public Transform blastobj;
	public GameObject _FireWorksPrefab;

	public IEnumerator waitforblast(){
		foreach (Transform t in blastobj) {
			var blast=Instantiate(_FireWorksPrefab,t.position,t.rotation);
			Destroy(blast,2.0f);
			yield return new WaitForSeconds(0.1f);
		}
	}
}
