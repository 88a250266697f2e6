/*
 * Drives a bug's Animator. On enable it starts a loop that picks a new random idle state every two
 * seconds, and outside code sets the player-in-range flag.
 */
using UnityEngine;
using System.Collections;

public class BugBehavior : MonoBehaviour {

	protected Animator animator;
	public GameObject p_Death;
	private GameObject sH;
	public GameObject pupilLeft;
	public GameObject pupilRight;
	
	private Vector3 startPosLeftEye;
	private Vector3 startPosRightEye;
	
	void OnEnable () {
	
		animator = GetComponent<Animator>();
		StartCoroutine(AnimateBug());
	}
	
	private IEnumerator AnimateBug () {
		
		while(true){
			// The int Random.Range excludes its upper bound, so idleState is 1 to 8.
			int idleS = Random.Range(1, 9);
			animator.SetInteger("idleState", idleS);
		
			yield return new WaitForSeconds(2f);
		}
	}
	
	/// <summary>
	/// Only sets the Animator bool, so it needs OnEnable to have fetched the Animator first.
	/// </summary>
	public void SetNearPlayer (bool n) {
		animator.SetBool("playerInRange", n);
	}
}
