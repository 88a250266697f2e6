/*
 * Sets up a level and its timing. On enable it fetches six module prefabs from SceneHandlerScript
 * and fills ModuleGrid with one entry for each type whose count is above zero. It then slides the
 * side panel to fit that number of entries and starts in-game music. It also hides and disables
 * the HelpMe button, and CheckTimerForHelp enables it once the scene timer passes pointTimer.
 * pointTimer also decides the star check, and starCount holds the saved stars for the current
 * scene.
 */
using UnityEngine;
using System.Collections;

public class SceneScript : MonoBehaviour {

	/// <summary>
	/// Threshold in seconds, shared by the help-button timer and the star check.
	/// </summary>
	public float pointTimer;

	public int starCount;
	
	private GameObject sH;

	/// <summary>
	/// OnEnable overwrites these inspector values with the prefabs from SceneHandlerScript.
	/// </summary>
	public GameObject lightningModule;
	public GameObject fireModule;
	public GameObject waterModule;
	public GameObject directionModule;
	public GameObject cloneModule;
	public GameObject teleportModule;

	/// <summary>
	/// Copies available for each module type; a value of 0 or less leaves that type out of the side
	/// bar.
	/// </summary>
	public int lightningCount = 1;
	public int fireCount = 1;
	public int waterCount = 1;
	public int directionCount = 1;
	public int cloneCount = 1;
	public int teleportCount = 1;
	
	public GameObject hintButton;
	protected UIGrid mGrid;
	
	private GameObject _moduleGrid;
	private GameObject cam;
	private GameObject resetParentSpr;
	private GameObject rdySpr;
	private GameObject resetSpr;
	
	/// <summary>
	/// Number of module types shown, which chooses how far the side panel slides.
	/// </summary>
	private int currentModuleCount;
	
	private void OnEnable()
	{
		// Reset so that re-enabling does not count entries from an earlier enable.
		currentModuleCount = 0;
		
		sH = GameObject.Find ("SceneHandler");
		
		lightningModule = sH.GetComponent<SceneHandlerScript>().GetLightningModule();
		fireModule = sH.GetComponent<SceneHandlerScript>().GetFireModule();
		waterModule = sH.GetComponent<SceneHandlerScript>().GetWaterModule();
		directionModule = sH.GetComponent<SceneHandlerScript>().GetDirectionModule();
		cloneModule = sH.GetComponent<SceneHandlerScript>().GetCloneModule();
		teleportModule = sH.GetComponent<SceneHandlerScript>().GetTeleportModule();
		
		//Set up Modules on the left side bar
		_moduleGrid = GameObject.Find("ModuleGrid");
		
		//Instantiate Lightningmodule into the Grid
		if(lightningCount > 0) {
			// Each type adds one grid child with the configured copy count, e.g. fireCount 3 gives
			// a fire entry with 3 copies.
			GameObject lightningMod = NGUITools.AddChild(_moduleGrid,lightningModule);
			
			lightningMod.GetComponent<ModuleScript>().SetCopiesOnField(lightningCount);
			currentModuleCount++;
			
			// I do this to re-order the list by name.
			lightningMod.name = lightningModule.name;
		}
		
		if(fireCount > 0) {
			GameObject fireMod = NGUITools.AddChild(_moduleGrid, fireModule);
			
			fireMod.GetComponent<ModuleScript>().SetCopiesOnField(fireCount);
			currentModuleCount++;
		
			fireMod.name = fireModule.name;
		}
		
		if(waterCount > 0) {
			GameObject waterMod = NGUITools.AddChild(_moduleGrid, waterModule);
			
			waterMod.GetComponent<ModuleScript>().SetCopiesOnField(waterCount);
			currentModuleCount++;
		
			waterMod.name = waterModule.name;
		}
		
		if(directionCount > 0) {
			GameObject directionMod = NGUITools.AddChild(_moduleGrid, directionModule);
			
			directionMod.GetComponent<ModuleScript>().SetCopiesOnField(directionCount);
			currentModuleCount++;
		
			directionMod.name = directionModule.name;
		}
		
		if(cloneCount > 0) {
			GameObject cloneMod = NGUITools.AddChild(_moduleGrid, cloneModule);
			
			cloneMod.GetComponent<ModuleScript>().SetCopiesOnField(cloneCount);
			currentModuleCount++;
		
			cloneMod.name = cloneModule.name;
		}
		
		if(teleportCount > 0){
			GameObject teleportMod = NGUITools.AddChild(_moduleGrid, teleportModule);
			
			teleportMod.GetComponent<ModuleScript>().SetCopiesOnField(teleportCount);
			currentModuleCount++;
			teleportMod.name = teleportModule.name;
		}
		
		//buffer for Clone mode
		if(this.name.StartsWith("Level 2(Clone)")) {
			// When this object's name starts with "Level 2(Clone)", the panel goes to the one-slot
			// position however many types were added.
			currentModuleCount = 1;
		}
		
		//Animate module side panel to a position
		AnimatePanelTo(currentModuleCount);
		
		//resets UIGrid so that modules are adjusted properly in relation to one another
		if (_moduleGrid != null) {
			mGrid = _moduleGrid.GetComponent<UIGrid>();

			if (mGrid != null) {
				// Makes UIGrid lay out its children again so the new entries are spaced.
				mGrid.repositionNow = true;
			}
		}
		
		// Stars saved for the current scene number.
		starCount = sH.GetComponent<SaveHandlerScript>().GetStars(sH.GetComponent<SceneHandlerScript>().GetCurrentSceneCount());
		
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		cam.GetComponent<MusicHandlerScript>().EnableInGameMusic();
		
		hintButton = GameObject.Find("HelpMe");
		
		hintButton.GetComponent<BoxCollider>().enabled = false;
		hintButton.GetComponent<UIButton>().enabled = false;
		
		// All button state colours are made transparent, so the button stays invisible in every
		// state.
		hintButton.GetComponent<UISprite>().color = new Color(1,1,1,0);
		
		
		hintButton.GetComponent<UIButton>().defaultColor = new Color(1,1,1,0);
		hintButton.GetComponent<UIButton>().pressed = new Color(1,1,1,0);
		hintButton.GetComponent<UIButton>().hover = new Color(1,1,1,0);
		hintButton.GetComponent<UIButton>().disabledColor = new Color(1,1,1,0);
		
		StartCoroutine(CheckTimerForHelp());
		
		
		resetParentSpr = sH.GetComponent<SceneHandlerScript>().GetResetParentSprite();
		rdySpr = sH.GetComponent<SceneHandlerScript>().GetRdySprite();
		resetSpr = sH.GetComponent<SceneHandlerScript>().GetResetSprite();
		
		rdySpr.SetActive(false);
		resetSpr.SetActive(true);
		
		resetParentSpr.GetComponent<TweenScale>().ResetToBeginning();
		resetParentSpr.GetComponent<TweenScale>().enabled = false;
	}
	
	
	public float GetPointTimer()
	{
		return pointTimer;
	}
	
	IEnumerator CheckTimerForHelp()
	{
		float timeElapsed = 0f;
		
		// The first check comes after 5 s, then the timer is polled once per second; the loop ends
		// only once help is enabled.
		yield return new WaitForSeconds(5f);
		while(true)
		{
			timeElapsed = sH.GetComponent<SceneHandlerScript>().GetOverallSceneTimer();
			
			// The comparison is strictly greater, so at exactly pointTimer help stays off.
			if(timeElapsed > pointTimer)
			{
				hintButton.GetComponent<UIButton>().enabled = true;
				sH.GetComponent<SceneHandlerScript>().EnableHelpMeButton();
				yield break;
			}
			
			yield return new WaitForSeconds(1f);
		}
	}
	
	void AnimatePanelTo(int position)
	{
		GameObject sideBar = GameObject.Find("foreground_main");
		
		// The panel snaps back to its start position first, so each call animates from the same
		// place.
		sideBar.transform.localPosition = new Vector3(55f, -664f, 0f);
		
		
		float delay = 0.5f;
		float moveSpeed = 1f;
		
		// Each extra slot moves the panel about 97 to 98 units further down: 1 gives -783, 2 gives
		// -880, and so on up to 6 at -1270. Zero stays put and any other value uses -1375. The
		// move takes 1 s after a 0.5 s delay, with a bounce ease.
		if(position == 0) {
			return;
		} else if(position == 1) {
			iTween.MoveTo(sideBar,iTween.Hash("y", -783f, "time", moveSpeed, "islocal", true, "delay", delay, "easeType", iTween.EaseType.easeOutBounce));
		} else if(position == 2) {
			iTween.MoveTo(sideBar,iTween.Hash("y", -880f, "time", moveSpeed, "islocal", true, "delay", delay, "easeType", iTween.EaseType.easeOutBounce));
		} else if(position == 3) {
			iTween.MoveTo(sideBar,iTween.Hash("y", -978f, "time", moveSpeed, "islocal", true, "delay", delay, "easeType", iTween.EaseType.easeOutBounce));
		} else if(position == 4) {
			iTween.MoveTo(sideBar,iTween.Hash("y", -1075f, "time", moveSpeed, "islocal", true, "delay", delay, "easeType", iTween.EaseType.easeOutBounce));
		} else if(position == 5) {
			iTween.MoveTo(sideBar,iTween.Hash("y", -1173f, "time", moveSpeed, "islocal", true, "delay", delay, "easeType", iTween.EaseType.easeOutBounce));
		} else if(position == 6) {
			iTween.MoveTo(sideBar,iTween.Hash("y", -1270f, "time", moveSpeed, "islocal", true, "delay", delay, "easeType", iTween.EaseType.easeOutBounce));
		} else {
			iTween.MoveTo(sideBar,iTween.Hash("y", -1375f, "time", moveSpeed, "islocal", true, "delay", delay, "easeType", iTween.EaseType.easeOutBounce));
		}
		
		
	}
	
	public bool GetStarCountCalc(float time)
	{
		// The bound is inclusive, e.g. with pointTimer 30 a time of 30 returns true and 30.1
		// returns false.
		if(time <= pointTimer) {
			return true;
		} else {
			return false;
		}
	}
	
	public int GetStarCount()
	{
		return starCount;
	}

}
