/*
 * Plays a collectable's pickup sequence. It spawns a particle, hides the Bubble child and plays
 * the pickup sound, then flies the item to one screen spot and shrinks it down to a second spot.
 * Finally it destroys the item.
 */
using UnityEngine;
using System.Collections;

public class CollectableScript : MonoBehaviour {

	private GameObject sH;
	public GameObject particlePickup;
	// Use this for initialization
	void Start () {
		// StartCollecting needs this lookup, so it must not be called before Start has run.
		sH = GameObject.Find("SceneHandler");
	}
	
	public void StartCollecting () {
		StartCoroutine(StartCollectingNow());
	}
	
	private IEnumerator StartCollectingNow () {
	
		// The particle is added as a sibling and placed at the item's local position.
		GameObject nParticle = NGUITools.AddChild(transform.parent.gameObject, particlePickup);
		nParticle.transform.localPosition = gameObject.transform.localPosition;
	
		transform.Find("Bubble").gameObject.SetActive(false);
	
		GetComponent<TweenScale>().PlayForward();
		sH.GetComponent<AudioHandlerScript>().PlayCollected();
		
		// Waits exactly as long as the scale tween lasts.
		yield return new WaitForSeconds(GetComponent<TweenScale>().duration);
		
		GetComponent<TweenPosition>().SetStartToCurrentValue();
		GetComponent<TweenPosition>().to = new Vector3(550, -260, 0);
		GetComponent<TweenPosition>().duration = 0.3f;
		GetComponent<TweenPosition>().PlayForward();
		
		// The 0.55 s wait covers the 0.3 s move plus a 0.25 s pause.
		yield return new WaitForSeconds(0.55f);
		
		// Setting the start to the current value and then resetting makes the second leg begin
		// where the first ended.
		GetComponent<TweenPosition>().SetStartToCurrentValue();
		GetComponent<TweenPosition>().ResetToBeginning();
		GetComponent<TweenPosition>().duration = 0.9f;
		GetComponent<TweenScale>().SetStartToCurrentValue();
		GetComponent<TweenScale>().ResetToBeginning();
		GetComponent<TweenScale>().duration = 0.9f;
		GetComponent<TweenScale>().to = new Vector3(0.7f, 0.7f, 0.7f);
		GetComponent<TweenScale>().PlayForward();
		GetComponent<TweenPosition>().to = new Vector3(550, -336, 0);
		
		GetComponent<TweenPosition>().PlayForward();

		// Waits 1.1 s for 0.9 s tweens, leaving 0.2 s of margin before destruction.
		yield return new WaitForSeconds(1.1f);
		
		NGUITools.Destroy(gameObject);
	}
	
}
