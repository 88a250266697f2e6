/*
 * Mentor popup. Start opens the bubble with a vertical scale tween and runs StartTalk, which shows
 * each mentorText entry in turn and waits for TextClicked to set the clicked flag before moving
 * on. After the last entry it reverses the tween, activates the follow-up hint if one is assigned,
 * and deactivates itself 0.3 s later.
 */
using UnityEngine;
using System.Collections;

public class Level02ScienceBug : MonoBehaviour {
	
	//store popup text strings
	public string[] mentorText;
	
	/// <summary>
	/// TextClicked sets this flag and StartTalk consumes and resets it; a click that arrives during
	/// the short pause after a line carries over and advances the next line.
	/// </summary>
	private bool clicked;
	
	public GameObject hintAfterScienceBug;
	public GameObject sText;
	public GameObject sSprite;
	
	void Start () {
		StartCoroutine(StartTalk());
		sSprite.GetComponent<UISprite>().height = 255;
		sText.GetComponent<UILabel>().color = new Color32(40, 50, 80, 255);
	}
	
	IEnumerator StartTalk(){
		int i = 0;
		
		
		GetComponent<TweenScale>().duration = 0.12f;
		// Scaling Y from 0 to 1 over 0.12 s unfolds the bubble vertically.
		GetComponent<TweenScale>().from = new Vector3(1.0f,0.0f,1.0f);
		GetComponent<TweenScale>().to = new Vector3(1.0f,1.0f,1.0f);
		GetComponent<TweenScale>().PlayForward();
		
		// With an empty mentorText the loop is skipped and the bubble closes at once.
		while(i < (mentorText.Length))
		{
			sText.GetComponent<UILabel>().text = mentorText[i];
			
			while(clicked == false) {
				yield return null;	
			}
			
			clicked = false;
			
			i++;
			
			sSprite.GetComponent<TweenScale>().ResetToBeginning();
			sSprite.GetComponent<TweenScale>().PlayForward();
			yield return new WaitForSeconds(0.01f);
			
		}
		// Swapping from and to and then resetting lets the same tween play the closing animation.
		GetComponent<TweenScale>().from = new Vector3(1.0f,1.0f,1.0f);
		GetComponent<TweenScale>().to = new Vector3(1.0f,0.0f,1.0f);
		
		GetComponent<TweenScale>().ResetToBeginning();
		
		if(hintAfterScienceBug != null)
		{
			hintAfterScienceBug.SetActive(true);
		}
		
		GetComponent<TweenScale>().PlayForward();
		
		yield return new WaitForSeconds(0.3f);
		
		gameObject.SetActive(false);
	}
	
	public void TextClicked()
	{
		clicked = true;
	}
}
