/*
 * On enable, replays this object's scale and alpha tweens from the start, then deactivates the
 * object after 1.5 s. If it is disabled mid-animation, the coroutine stops and isPlaying stays
 * true. The next enable then clears the flag and switches the object straight off instead of
 * playing.
 */
using UnityEngine;
using System.Collections;

public class TryAgain : MonoBehaviour {

	private bool isPlaying;
	public GameObject tryTop;
	public GameObject tryBut;
	
	void OnEnable () {
		
		if(isPlaying == false){
			StartCoroutine(TypeAnimation());
		}else{
			isPlaying = false;
			gameObject.SetActive(false);
		}
	} 
	
	private IEnumerator TypeAnimation () {
		
		isPlaying = true;
		
		GetComponent<TweenScale>().ResetToBeginning();
		GetComponent<TweenAlpha>().ResetToBeginning();
		
		GetComponent<TweenScale>().PlayForward();
		GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForSeconds(1.5f);
		
		isPlaying = false;
		gameObject.SetActive(false);
	}
}
