/*
 * Plays the level-complete screen each time it is enabled. A single coroutine first resets every
 * tween, sprite and label to its start state, removes leftover effects tagged FxTemporaire and
 * records the level as complete through SaveHandlerScript. It then counts the finish time up,
 * shows the best time, flies in three clouds and fills them for completion, the time goal and full
 * collection, plays a high-score effect when the time matches or beats the best, and finally
 * slides in the four buttons. Scene, timer and target time come from SceneHandlerScript on the
 * SceneHandler object.
 */
using UnityEngine;
using System.Collections;

public class WinMenuScript : MonoBehaviour {
	private GameObject sH;
	
	public GameObject cloud01;
	public GameObject cloud02;
	public GameObject cloud03;
	public GameObject cloudExplosion;
	public GameObject levelLabel;
	public GameObject timeLabel;
	public GameObject secondsLabel;
	public GameObject bestSecondsLabel;
	public GameObject menuPanel;
	public GameObject highScoreLabel;
	
	public GameObject cloud01_label;
	public GameObject cloud02_label;
	public GameObject cloud03_label;
	
	public GameObject btBkM;
	public GameObject btLev;
	public GameObject btNxt;
	public GameObject btRtry;
	
	public float showAdRandom = 100f;
	
	void OnEnable(){
		sH = GameObject.Find("SceneHandler");
		// Unity stops coroutines when the object is deactivated, so each enable replays the
		// sequence from the reset below.
		StartCoroutine(WinMenuRoutine());
	} 
	
	IEnumerator WinMenuRoutine (){
		
		// Buttons ignore clicks from the start of the sequence.
		btBkM.GetComponent<BoxCollider>().enabled = false;
		btLev.GetComponent<BoxCollider>().enabled = false;
		btNxt.GetComponent<BoxCollider>().enabled = false;
		btRtry.GetComponent<BoxCollider>().enabled = false;
		
		highScoreLabel.GetComponent<TweenAlpha>().ResetToBeginning();
		highScoreLabel.GetComponent<TweenScale>().ResetToBeginning();
		menuPanel.GetComponent<TweenPosition>().ResetToBeginning();
		secondsLabel.GetComponent<TweenPosition>().ResetToBeginning();
		timeLabel.GetComponent<TweenPosition>().ResetToBeginning();
		
		
		// Scale is set back to one here since the TweenScale pop later in the routine changes it.
		cloud01.transform.localScale = Vector3.one;
		cloud02.transform.localScale = Vector3.one;
		cloud03.transform.localScale = Vector3.one;
		
		cloud01.GetComponent<TweenPosition>().ResetToBeginning();
		cloud02.GetComponent<TweenPosition>().ResetToBeginning();
		cloud03.GetComponent<TweenPosition>().ResetToBeginning();
		
		cloud01.GetComponent<UISprite>().spriteName = "cloud_empty01";
		cloud02.GetComponent<UISprite>().spriteName = "cloud_empty01";
		cloud03.GetComponent<UISprite>().spriteName = "cloud_empty01";
		
		
		levelLabel.GetComponent<TweenScale>().ResetToBeginning();
		levelLabel.GetComponent<TweenAlpha>().ResetToBeginning();
		
		btBkM.GetComponent<TweenPosition>().ResetToBeginning();
		btLev.GetComponent<TweenPosition>().ResetToBeginning();
		btNxt.GetComponent<TweenPosition>().ResetToBeginning();
		btRtry.GetComponent<TweenPosition>().ResetToBeginning();
		
		bestSecondsLabel.GetComponent<TweenAlpha>().ResetToBeginning();
		
		cloud01_label.GetComponent<UILabel>().text = string.Empty;
		cloud02_label.GetComponent<UILabel>().text = string.Empty;
		cloud03_label.GetComponent<UILabel>().text = string.Empty;
		
		cloud01_label.GetComponent<TweenAlpha>().ResetToBeginning();
		cloud02_label.GetComponent<TweenAlpha>().ResetToBeginning();
		cloud03_label.GetComponent<TweenAlpha>().ResetToBeginning();
		
		
		// Particle effects tagged FxTemporaire left over from play are destroyed before the menu
		// shows.
		GameObject[] allParticles= GameObject.FindGameObjectsWithTag("FxTemporaire");
		foreach (GameObject tempFX in allParticles){
			Destroy(tempFX);
		}
		
		GameObject currentScene = sH.GetComponent<SceneHandlerScript>().GetCurrentScene();
		int currentSceneCount = sH.GetComponent<SceneHandlerScript>().GetCurrentSceneCount();
		// The level is marked complete before any timing or best-time values are read.
		sH.GetComponent<SaveHandlerScript>().SaveLevelComplete(currentSceneCount);
		
		levelLabel.GetComponent<UILabel>().text = currentScene.name;
		
		float currentTimeNeeded = sH.GetComponent<SceneHandlerScript>().GetCurrentSceneTimer();
		// Rounds to two decimals: 12.346 becomes 1234.6, then 1235, then 12.35.
		currentTimeNeeded  = Mathf.Round(currentTimeNeeded*100.0f)/100.0f;
		
		float startTime = 0f;
		float addTime = 0.1f;
		levelLabel.GetComponent<TweenScale>().PlayForward();
		levelLabel.GetComponent<TweenAlpha>().PlayForward();
		// Counts up in accelerating steps: the step starts at 0.1 and grows by 0.05, so shown
		// values go 0.00, 0.10, 0.25, 0.45, 0.70, and a 10 s time takes about 19 steps instead of
		// 100.
		while(startTime <= currentTimeNeeded){
			timeLabel.GetComponent<UILabel>().text = startTime.ToString("F2");
			startTime += addTime;
			addTime += 0.05f;
			yield return new WaitForSeconds(0.01f);
		}
		
		// The last counted value is below the real time, so the exact time is written after the
		// loop.
		timeLabel.GetComponent<UILabel>().text = currentTimeNeeded.ToString("F2");
		secondsLabel.GetComponent<TweenPosition>().PlayForward();
		
		
		
		float bestTime = sH.GetComponent<SaveHandlerScript>().GetBestTime(currentSceneCount);
		bestTime = Mathf.Round(bestTime*100.0f)/100.0f;
		
		bestSecondsLabel.GetComponent<UILabel>().text = "( Best: "+bestTime+" )";
		bestSecondsLabel.GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForSeconds(0.2f);
		cloud01.GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds(0.2f);
		cloud02.GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds(0.2f);
		cloud03.GetComponent<TweenPosition>().PlayForward();
		
		yield return new WaitForSeconds(0.6f);
		
		//SPRITE SWAP//
		
		bool time = sH.GetComponent<SaveHandlerScript>().GetTimeAchieved(currentSceneCount);
		bool allCollected = sH.GetComponent<SaveHandlerScript>().GetAllCollected(currentSceneCount);
		
		// The cloud being popped gets depth 11 and the others 10, so it draws on top while it
		// scales.
		cloud01.GetComponent<UISprite>().depth = 11;
		cloud02.GetComponent<UISprite>().depth = 10;
		cloud03.GetComponent<UISprite>().depth = 10;
		
		cloud01.GetComponent<TweenScale>().ResetToBeginning();
		cloud01.GetComponent<TweenScale>().PlayForward();
		
		cloud01.GetComponent<UISprite>().spriteName = "cloud_full01";
		
		menuPanel.GetComponent<TweenPosition>().ResetToBeginning();
		
		cloud01_label.GetComponent<TweenAlpha>().PlayForward();
		
		// The first cloud is always filled; the second and third fill only for the time goal and
		// full collection, each adding a 0.7 s pause only when it fills.
		if(time){
			yield return new WaitForSeconds(0.7f);
			menuPanel.GetComponent<TweenPosition>().ResetToBeginning();
		cloud01.GetComponent<UISprite>().depth = 10;
		cloud02.GetComponent<UISprite>().depth = 11;
		cloud03.GetComponent<UISprite>().depth = 10;
			cloud02.GetComponent<TweenScale>().ResetToBeginning();
			
			cloud02.GetComponent<UISprite>().spriteName = "cloud_full01";
			cloud02.GetComponent<TweenScale>().PlayForward();
		}
		
		if(allCollected){
			yield return new WaitForSeconds(0.7f);
			menuPanel.GetComponent<TweenPosition>().ResetToBeginning();
		cloud01.GetComponent<UISprite>().depth = 10;
		cloud02.GetComponent<UISprite>().depth = 10;
		cloud03.GetComponent<UISprite>().depth = 11;
			cloud03.GetComponent<TweenScale>().ResetToBeginning();
			
			cloud03.GetComponent<UISprite>().spriteName = "cloud_full01";
			cloud03.GetComponent<TweenScale>().PlayForward();
		}
		
		//SPRITE SWAP DONE//
		float currentTimeToBeat  = sH.GetComponent<SceneHandlerScript>().GetCurrentTimeToBeat();
		currentTimeToBeat  = Mathf.Round(currentTimeToBeat*100.0f)/100.0f;
		
		yield return new WaitForSeconds(0.2f);
		// All three labels are filled whether or not the second and third clouds were earned.
		cloud01_label.GetComponent<UILabel>().text = "Level\ndone";
		cloud01_label.GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForSeconds(0.2f);
		cloud02_label.GetComponent<UILabel>().text = currentTimeToBeat+"\nSeconds";
		cloud02_label.GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForSeconds(0.2f);
		cloud03_label.GetComponent<UILabel>().text = "everything\ncollected";
		cloud03_label.GetComponent<TweenAlpha>().PlayForward();
		
		
		// An equal time counts as a high score; the comparison uses both values after rounding to
		// two decimals.
		if(currentTimeNeeded <= bestTime){
			menuPanel.GetComponent<TweenPosition>().ResetToBeginning();
			highScoreLabel.GetComponent<TweenAlpha>().PlayForward();
			highScoreLabel.GetComponent<TweenScale>().PlayForward();
			sH.GetComponent<AudioHandlerScript>().PlayHighScoreExplosion();
			yield return new WaitForSeconds(0.5f);
		}
		
		// Only after the optional high-score pause do the buttons slide in.
		btBkM.GetComponent<TweenPosition>().PlayForward();
		btLev.GetComponent<TweenPosition>().PlayForward();
		btNxt.GetComponent<TweenPosition>().PlayForward();
		btRtry.GetComponent<TweenPosition>().PlayForward();
		
		
		yield return null;
	}
	
	
	
	
}
