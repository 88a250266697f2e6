/*
 * Runs the splash screen. It allows landscape orientations only, then animates the logo. The trunk
 * fills at a growing rate, the leaf and text tween in, and both borders fill. After waitDuration
 * it loads scene index 1.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour
{

	public GameObject trunk;
	public GameObject leaf;
	public GameObject text;
	public GameObject borderL;
	public GameObject borderR;
	public float waitDuration = 1.5f;
	
	void Start(){
	
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
		
		StartCoroutine(AnimateLogo());
	
	}

    private IEnumerator AnimateLogo ()
    {
		
		yield return new WaitForSeconds(0.5f);
		
		float currentTrunkVal = 0.01f;
		float addVal = 0.001f;
		
		while(true){
			trunk.GetComponent<UISprite>().fillAmount = currentTrunkVal;
			currentTrunkVal += addVal;
			// The step doubles each pass, adding 0.001, 0.002, 0.004 and so on. After ten steps
			// the fill is 0.01 + 1.023 = 1.033, which ends the loop.
			addVal += addVal;
			yield return new WaitForSeconds(0.01f);
		
			// The overshoot is clamped so the sprite ends at exactly full.
			if(currentTrunkVal >= 1){
				currentTrunkVal = 1;
				trunk.GetComponent<UISprite>().fillAmount = currentTrunkVal;
				break;
			}
		}
		
		leaf.SetActive(true);
		leaf.GetComponent<TweenScale>().PlayForward();
		text.GetComponent<TweenAlpha>().PlayForward();

		
		float borderFill1 = 0.01f;
		
		while(true){
			borderL.GetComponent<UISprite>().fillAmount = borderFill1;
			borderR.GetComponent<UISprite>().fillAmount = borderFill1;
			
			// A fixed 0.1 per step gives 0.01, 0.11 and so on, reaching 1.01 on the tenth step.
			borderFill1 += 0.1f;
			yield return new WaitForSeconds(0.01f);
		
			if(borderFill1 >= 1){
				borderFill1 = 1;
				borderL.GetComponent<UISprite>().fillAmount = borderFill1;
				borderR.GetComponent<UISprite>().fillAmount = borderFill1;
				break;
			}
		}
		
		yield return new WaitForSeconds(waitDuration);
		
		
		// Loads the scene at build index 1.
		Application.LoadLevel(1);
		
		//load Next Scene

		yield return null;
	}
}
