/*
 * On its first enable, reveals the headline sprite in ten fill steps. On later enables it shows
 * the sprite fully at once and destroys the laser object if it still exists.
 */
using UnityEngine;
using System.Collections;

public class ChapterHeadline : MonoBehaviour {
	
	public GameObject laser;
	public GameObject headline;
	public GameObject flame;
	private bool alreadyAnimated;

	private void OnEnable () {
		if(alreadyAnimated == false){
			// Disabling the object stops the coroutine before alreadyAnimated is set, so the next
			// enable plays the animation again.
			StartCoroutine(StartAnimation());
		}else{
			headline.GetComponent<UISprite>().fillAmount = 1f;
			
			if(laser != null){
				Destroy(laser);		
			}
		}
	}

	private IEnumerator StartAnimation () {
		headline.GetComponent<UISprite>().fillAmount = 0f;
	
		float addAmount = 0.1f;
		
		// The float steps add up to roughly 0.1, 0.2 and so on up to 1.0, about ten frames 0.065 s
		// apart.
		while(addAmount <= 1f){
			headline.GetComponent<UISprite>().fillAmount = addAmount;
			addAmount += 0.1f;
			yield return new WaitForSeconds(0.065f);
		}
		
		// Forces a full fill in case the float sum stopped just short of 1.
		headline.GetComponent<UISprite>().fillAmount = 1f;
		alreadyAnimated = true;
	}
}
