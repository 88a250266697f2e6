/*
 * Kills the bug when it touches a Hazard- or HarmsBug-tagged collider. It spawns a death effect at
 * the bug's spot, reports to the scene handler's scene and audio scripts, and hides the bug.
 */
using UnityEngine;

public class BugScript : MonoBehaviour {
	
	public GameObject p_Death;
	private GameObject sH;

	void OnEnable () {
		// Die depends on this lookup, so the bug must have been enabled while a SceneHandler
		// object existed.
		sH = GameObject.Find("SceneHandler");
	}
	
	public void Die () {
		GameObject explosion = Instantiate(p_Death, this.transform.localPosition, Quaternion.identity) as GameObject;
		// Reparenting and then setting localPosition puts the effect at the bug's spot within the
		// same parent.
		explosion.transform.parent = transform.parent.transform;
		explosion.transform.localPosition = transform.localPosition;
		
		sH.GetComponent<SceneHandlerScript>().ObjectiveAccomplished();
		sH.GetComponent<AudioHandlerScript>().PlayBugDie();
		// The bug is already inactive when CheckAutoReset runs.
		gameObject.SetActive(false);
		sH.GetComponent<SceneHandlerScript>().CheckAutoReset();
	
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Hazard"){
			Die();
		}
		if(other.gameObject.tag == "HarmsBug"){
			Die();
		}
	} 
	
}
