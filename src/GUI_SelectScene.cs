/*
 * Level button on the level-select screen: each time it is enabled it reads that level's save data
 * from the SceneHandler object, fills up to three cloud sprites and makes the button clickable,
 * and on click hands the level number to SceneHandlerScript.
 */
using UnityEngine;
using System.Collections;

public class GUI_SelectScene : MonoBehaviour {
	
	private GameObject sH;
	public int levelNumber;
	public bool startLevel;
	private int starCount;
	private bool isLevelComplete;
	
	private GameObject cloud01;
	private GameObject cloud02;
	private GameObject cloud03;
	private GameObject levelLocked;
	
	
	void Awake(){
		sH = GameObject.Find("SceneHandler");
		
		
		
		// Children are found by exact name once in Awake; a missing child throws here.
		cloud01 = transform.Find("cloud01").gameObject;
		cloud02 = transform.Find("cloud02").gameObject;
		cloud03 = transform.Find("cloud03").gameObject;
		levelLocked = transform.Find("levellocked").gameObject;
		
		
	}
	
	void OnEnable(){
		if(sH == null){
			sH = GameObject.Find("SceneHandler");
		}
		//get star count currentLevel
		starCount = sH.GetComponent<SaveHandlerScript>().GetStars(levelNumber);
		bool timeAchieved = sH.GetComponent<SaveHandlerScript>().GetTimeAchieved(levelNumber);
		bool allCollectedAchieved = sH.GetComponent<SaveHandlerScript>().GetAllCollected(levelNumber);
		
		// The three clouds are independent: the first needs at least one star, the second the time
		// goal and the third all items collected.
		if(starCount >= 1){
			cloud01.GetComponent<UISprite>().spriteName = "cloud_menuFull01";
		}
		
		if(timeAchieved){
			cloud02.GetComponent<UISprite>().spriteName = "cloud_menuFull01";
		}
		
		if(allCollectedAchieved){
			cloud03.GetComponent<UISprite>().spriteName = "cloud_menuFull01";
		}
		
		//part to activate and present levelbutton correctly. 
		isLevelComplete = sH.GetComponent<SaveHandlerScript>().GetLevelComplete(levelNumber);
		
		GetComponent<BoxCollider>().enabled = true;
		
		GetComponent<UIWidget>().color = new Color(1f,1f,1f,1f);
		cloud01.GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);
		cloud02.GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);
		cloud03.GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);
		GetComponent<UIButton>().defaultColor = new Color(1f,1f,1f,1f);
		// Alpha 0 hides the lock overlay.
		levelLocked.GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f,0f);
		
		
	}
	
	public void OpenLevel(){
		sH.GetComponent<SceneHandlerScript>().AnimateTransition();
		sH.GetComponent<SceneHandlerScript>().OpenLevel(levelNumber);
	
	
	}
	
	/// <summary>
	/// Delayed variant of OpenLevel: waits 0.3 s, then opens the level without starting the
	/// transition.
	/// </summary>
	private IEnumerator OpenLevelNow(){
		
		
		yield return new WaitForSeconds(0.3f);
		sH.GetComponent<SceneHandlerScript>().OpenLevel(levelNumber);
	}
	
	
	public void ActivateBoxCollider(){
		GetComponent<BoxCollider>().enabled = true;
	
	}
}
