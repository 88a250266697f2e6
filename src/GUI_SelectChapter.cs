/*
 * Drives one chapter button on the chapter-select screen: on every enable it totals saved clouds
 * from SaveHandlerScript on the SceneHandler object, unlocks or greys the button against a
 * required total, then applies the light-version lock and the buy overlay. CheckComingSoon and
 * checkChapterBought read the chapterUnlocked flag that CheckChapters sets, so their result
 * depends on it having run first.
 */
using UnityEngine;

public class GUI_SelectChapter : MonoBehaviour {
	private GameObject sH;
	public int chapterNumber = 1;
	
	public bool isComingSoon;
	private GameObject comingSoonObject;
	
	private GameObject buyChapterObject;
	public int neededCloudsThisChapter;
	private int _neededCloudsThisChapter;
	public bool chapterUnlocked;
	
	public GameObject achivedCloudsLabel;
	public int cloudsToUnlock;
	
	public int allCloudsAchieved;
	private int achievedCloudsThisChapter;
	private GameObject neededCloudsThisChapter_Label;
	
	public bool chapterBought;
	
	
	/// <summary>
	/// Runs before OnEnable on the same object, so sH is set before the first CheckChapters call.
	/// </summary>
	void Awake(){
		sH = GameObject.Find("SceneHandler");
		
	}
	
	void OnEnable(){
		CheckChapters();
		
	}
	
	
	public void CheckChapters(){
		// When the save reports everything unlocked the requirement drops to 0, so the cloud check
		// below passes whenever the total is 0 or more.
		if(!(sH.GetComponent<SaveHandlerScript>().GetUnlocked()))	{
			_neededCloudsThisChapter = neededCloudsThisChapter;
		}else{
			_neededCloudsThisChapter = 0;
		}
		
		// The needed-clouds label is optional; without that child the field keeps its previous
		// value and the label update is skipped.
		if(transform.Find("chapterLocked/needCloudsForThis_Label")){
			neededCloudsThisChapter_Label = transform.Find("chapterLocked").Find("needCloudsForThis_Label").gameObject;
		}
		achivedCloudsLabel = transform.Find("achievedClouds").Find("achievedClouds_Label").gameObject;
		transform.Find("achievedClouds").gameObject.SetActive(false);

		achievedCloudsThisChapter = 0;
		// Sums this chapter's nine levels only: chapter 2 reads levels 10 through 18.
		for(int i = chapterNumber*9 - 8  ; i <= chapterNumber*9; i++){
			achievedCloudsThisChapter+=sH.GetComponent<SaveHandlerScript>().GetStars(i);
		}
			
		
		allCloudsAchieved = 0;
		// Unlike the chapter sum, this total is cumulative from level 1, so chapter 2 is judged on
		// levels 1 through 18.
		for(int n = 1;n <= chapterNumber*9 ; n++){
			allCloudsAchieved += sH.GetComponent<SaveHandlerScript>().GetStars(n);
			
		}
		
		if(neededCloudsThisChapter_Label){
			neededCloudsThisChapter_Label.GetComponent<UILabel>().text = allCloudsAchieved.ToString()+"/"+_neededCloudsThisChapter.ToString();
		}
		
		
		// Without a chapterLocked child the button is never greyed or ungreyed here; only the
		// achieved-clouds display is shown.
		if(allCloudsAchieved >= _neededCloudsThisChapter){
			transform.Find("achievedClouds").gameObject.SetActive(true);
			if(transform.Find("chapterLocked")){
				chapterUnlocked = true;
				GetComponent<BoxCollider>().enabled = true;
				transform.Find("chapterLocked").gameObject.SetActive(false);
				transform.Find("ChapterImage").gameObject.GetComponent<UITexture>().color = new Color(1f,1f,1f,1f);
				GetComponent<UIWidget>().color = new Color(1f,1f,1f,1f);
				
			}
			
		}else{
			lockChapter();
		}
			// Runs after the cloud check, so in the light version every button not named
			// ChapterButton01 ends up locked whatever its clouds.
			if(sH.GetComponent<GameVersion>().getLightVersion()){
				if(!name.Equals("ChapterButton01")){
					lockChapter();
				}
			}
			
			achivedCloudsLabel.GetComponent<UILabel>().text = achievedCloudsThisChapter + "/27" ;
			checkChapterBought();
			
	}
	
	private void lockChapter(){
		if(transform.Find("chapterLocked")){
				GetComponent<BoxCollider>().enabled = false;
				chapterUnlocked = false;
				transform.Find("ChapterImage").gameObject.GetComponent<UITexture>().color = new Color(0.5f,0.5f,0.5f,1f);
				transform.Find("chapterLocked").gameObject.SetActive(true);
			}
	}
	
	/// <summary>
	/// Does nothing without a comingSoonSprite child; otherwise isComingSoon alone decides the
	/// overlay and collider, and chapterUnlocked only adds the hidden clouds display and white
	/// button colour.
	/// </summary>
	public void CheckComingSoon(){
		
		if(transform.Find("comingSoonSprite")){
			comingSoonObject = transform.Find("comingSoonSprite").gameObject;
		}else{
			return;
		}
			
		
		
		
		if(chapterUnlocked){
			if(isComingSoon){
				GetComponent<UIButton>().defaultColor = new Color(1f,1f,1f,1f);
				transform.Find("achievedClouds").gameObject.SetActive(false);
				comingSoonObject.SetActive(true);
				GetComponent<BoxCollider>().enabled = false;
			}else{
				comingSoonObject.SetActive(false);
				GetComponent<BoxCollider>().enabled = true;
			}
		}else{
			if(isComingSoon){
				comingSoonObject.SetActive(true);
				GetComponent<BoxCollider>().enabled = false;
			}else{
				comingSoonObject.SetActive(false);
				GetComponent<BoxCollider>().enabled = true;
			}
		}
		
	}
	
	/// <summary>
	/// Returns at once if already bought or if there is no BuyChapter child; otherwise shows the
	/// buy overlay and disables clicks.
	/// </summary>
	public void checkChapterBought(){
		if(chapterBought){
			return;
		}
		
		if(transform.Find("BuyChapter")){
			buyChapterObject = transform.Find("BuyChapter").gameObject;
		}else{
			return;
		}
			
		
		
		
		if(chapterUnlocked){
			if(!chapterBought){
				GetComponent<UIButton>().defaultColor = new Color(1f,1f,1f,1f);
				transform.Find("achievedClouds").gameObject.SetActive(false);
				buyChapterObject.SetActive(true);
				GetComponent<BoxCollider>().enabled = false;
			}else{
				buyChapterObject.SetActive(false);
				GetComponent<BoxCollider>().enabled = true;
			}
		}else{
			if(!chapterBought){
				buyChapterObject.SetActive(true);
				GetComponent<BoxCollider>().enabled = false;
			}else{
				buyChapterObject.SetActive(false);
				GetComponent<BoxCollider>().enabled = true;
			}
		}
		
	}
	
	
}
