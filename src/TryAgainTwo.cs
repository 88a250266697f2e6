/*
 * Slides a top and a bottom panel in from 1000 units off screen with a bounce, then sends them
 * back out and deactivates this object. The calls are chained through iTween's completion
 * callbacks, which are named by string. Those strings must match the method names here.
 */
using UnityEngine;

public class TryAgainTwo : MonoBehaviour {
	
	public GameObject topPanel;
	public GameObject botPanel;
	
	void OnEnable () {
		animateThis();
	}
	
	void animateThis()
	{
		// Both panels are first placed off screen, so every enable starts from the same spot.
		topPanel.transform.localPosition = new Vector3(0, 1000, 0);
		botPanel.transform.localPosition = new Vector3(0, -1000, 0);
		
		// bring both panels in from off screen
		iTween.MoveTo(topPanel,iTween.Hash("y",350,"time",.75f,"islocal",true,"delay",0,"easeType",iTween.EaseType.easeOutBounce));
		// Both moves share the same timing, so only the bottom one carries the callback that
		// starts the return.
		iTween.MoveTo(botPanel,iTween.Hash("y",-320,"time",.75f,"islocal",true,"delay",0,"easeType",iTween.EaseType.easeOutBounce,"oncomplete","animateThisBack","onCompleteTarget",gameObject));
		
	}
	
	public void animateThisBack() {
		
		// move both panels back off screen
		iTween.MoveTo(topPanel,iTween.Hash("y",1000,"time",.50f,"islocal",true,"delay",.50f,"easeType",iTween.EaseType.easeInExpo));
		// After a 0.5 s delay, both panels leave in 0.5 s. The bottom move's completion then turns
		// this object off.
		iTween.MoveTo(botPanel,iTween.Hash("y",-1000,"time",.50f,"islocal",true,"delay",.50f,"easeType",iTween.EaseType.easeInExpo,"oncomplete","disableThisObject","onCompleteTarget",gameObject));
	}
	
	public void disableThisObject () {
		gameObject.SetActive(false);
	}
}
