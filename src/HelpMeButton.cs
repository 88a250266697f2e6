/*
 * Toggles a hint object on and off and shows ! or ? on hLabel to match; GetHintAndDisable must
 * supply the hint before TurnHelpOff or HelpMeNow can run, since both use it without a null check.
 */
using UnityEngine;
using System.Collections;

public class HelpMeButton : MonoBehaviour {

	private GameObject solvedHint;
	private bool pressed;
	
	public GameObject hLabel;

	void Start(){
		pressed = false;	
	}

	public void GetHintAndDisable(GameObject h){
		solvedHint = h;
		TurnHelpOff();
		solvedHint.SetActive(false);
		solvedHint.GetComponent<UISprite>().color = new Color (1f,1f,1f,1f);
	}
	
	public void HelpMe(){
		if(solvedHint == null) 
			return;
		
		if(!pressed){
			solvedHint.SetActive(true);
			pressed = true;
			hLabel.GetComponent<UILabel>().text = "!";
		}else if(pressed){
			solvedHint.SetActive(false);
			pressed = false;
			hLabel.GetComponent<UILabel>().text = "?";
		}
	}
	
	public bool GetHelptPressed(){
		return pressed;
	}
	
	public void TurnHelpOff(){
		solvedHint.SetActive(false);
		pressed = false;
		hLabel.GetComponent<UILabel>().text = "?";
	}
	
	/// <summary>
	/// Adds a TweenAlpha if the hint lacks one, then shows the hint for 3.5 seconds.
	/// </summary>
	private IEnumerator HelpMeNow(){
		if(!solvedHint.GetComponent<TweenAlpha>()){
			solvedHint.AddComponent<TweenAlpha>();
		}
		solvedHint.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		solvedHint.SetActive(false);
	}
}
