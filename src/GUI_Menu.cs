/*
 * Behaviour for menu buttons. Opening levels, chapters and submenus goes through
 * SceneHandlerScript. The sound and music toggles flip the button sprite, apply the change and
 * save it through SaveHandlerScript, and OnEnable resyncs those sprites from saved state. A
 * settings panel opens and closes by tweening its y scale between 0 and 0.422. Its state flag is
 * read by OnEnable, ClickSettings and ShowSettings, and flipped only by ChangeShowStatus and
 * OnEnable.
 */
using UnityEngine;
using System.Collections;

public class GUI_Menu : MonoBehaviour
{

	public int levelNumber;
	public GameObject openMenu;
    
	private GameObject sH;
	private GameObject cam;
	
	/// <summary>
	/// Tracks whether the settings panel is open. ClickSettings does not change it, so
	/// ChangeShowStatus must be called alongside it.
	/// </summary>
	public bool settingsShown = false;

	/// <summary>
	/// Awake runs before OnEnable, so sH is ready when OnEnable reads the saved states.
	/// </summary>
	private void Awake () {
		
		//SceneHandler
		sH = GameObject.Find("SceneHandler");
		cam = GameObject.FindGameObjectWithTag("MainCamera");
	}
    
	private void OnEnable () {
		
		//disable settings
		if(settingsShown == true){
			
			// If the panel was left open, it is collapsed almost instantly (0.001 s). Duration is
			// then set back to 0.15 s and the flag cleared.
			GetComponent<TweenScale>().from.y = 0.422f;
			GetComponent<TweenScale>().to.y =  0f;
			GetComponent<TweenScale>().duration = 0.001f;
			GetComponent<TweenScale>().ResetToBeginning();
			GetComponent<TweenScale>().PlayForward();
				
			GetComponent<TweenScale>().duration = 0.15f;
			settingsShown = false;
		}
		
		//getting back to settings menu, checking button sprites
		if(GetComponent<UISprite>().spriteName == "ui_settings_sound_on" || GetComponent<UISprite>().spriteName == "ui_settings_sound_off"){
			// Only a button already showing a sound sprite is resynced to the saved sound state.
			// Other sprites are left alone.
			if(sH.GetComponent<SaveHandlerScript>().GetSoundState() == true){
				GetComponent<UISprite>().spriteName = "ui_settings_sound_on";
			}else if(sH.GetComponent<SaveHandlerScript>().GetSoundState() == false){
				GetComponent<UISprite>().spriteName = "ui_settings_sound_off";
			}
		}
		
		// The same resync for music buttons, based on the saved music state.
		if(GetComponent<UISprite>().spriteName == "ui_settings_music_on" || GetComponent<UISprite>().spriteName == "ui_settings_music_off"){
			if(sH.GetComponent<SaveHandlerScript>().GetMusicState() == true){
				GetComponent<UISprite>().spriteName = "ui_settings_music_on";
			}else if(sH.GetComponent<SaveHandlerScript>().GetMusicState() == false){
				GetComponent<UISprite>().spriteName = "ui_settings_music_off";
			}
		}
	}
    
	/// <summary>
	/// The transition starts and the level opens in the same call, with no wait between them.
	/// </summary>
	public void OpenLevel () {
		sH.GetComponent<SceneHandlerScript>().AnimateTransition();
		sH.GetComponent<SceneHandlerScript>().OpenLevel(levelNumber);
	}
	
	private IEnumerator OpenLevelNow () {
		yield return new WaitForSeconds(0.3f);
		sH.GetComponent<SceneHandlerScript>().OpenLevel(levelNumber);
	}
	
	public void OpenChapter () {
		sH.GetComponent<SceneHandlerScript>().AnimateTransition();
		sH.GetComponent<SceneHandlerScript>().OpenChapter(openMenu);
	}
	
	private IEnumerator OpenChapterNow () {
		yield return new WaitForSeconds(0.3f);
		sH.GetComponent<SceneHandlerScript>().OpenChapter(openMenu);
	}
	
	/// <summary>
	/// Hides the whole parent panel holding this button and shows the target menu.
	/// </summary>
	public void OpenMenu () {
		sH.GetComponent<SceneHandlerScript>().AnimateTransition();
		transform.parent.gameObject.SetActive(false);
		openMenu.SetActive(true);
	}
	
	private IEnumerator OpenMenuNow () {
		yield return new WaitForSeconds(0.3f);
		transform.parent.gameObject.SetActive(false);
		openMenu.SetActive(true);
	}
	
	/// <summary>
	/// The current sprite name decides the direction. Turning sound off sets effect volume to 0 and
	/// saves false. A sprite with any other name does nothing.
	/// </summary>
	public void SwitchSoundSettings () {
		if(GetComponent<UISprite>().spriteName == "ui_settings_sound_on"){
			GetComponent<UISprite>().spriteName = "ui_settings_sound_off";
			sH.GetComponent<AudioHandlerScript>().SetEffectVolume(0f);
			sH.GetComponent<SaveHandlerScript>().SetSoundState(false);
		}else if(GetComponent<UISprite>().spriteName == "ui_settings_sound_off"){
			GetComponent<UISprite>().spriteName = "ui_settings_sound_on";
			sH.GetComponent<AudioHandlerScript>().SetEffectVolume(1f);
			sH.GetComponent<SaveHandlerScript>().SetSoundState(true);
		}
	}

	/// <summary>
	/// Music settings are saved through SaveHandlerScript, and playback is switched through
	/// MusicHandlerScript on the MainCamera-tagged object found in Awake.
	/// </summary>
	public void SwitchMusicSettings () {
		
		if(GetComponent<UISprite>().spriteName == "ui_settings_music_on"){
			GetComponent<UISprite>().spriteName = "ui_settings_music_off";
			sH.GetComponent<SaveHandlerScript>().SetMusicState(false);
			cam.GetComponent<MusicHandlerScript>().DisableMusic();
		}else if(GetComponent<UISprite>().spriteName == "ui_settings_music_off"){
			GetComponent<UISprite>().spriteName = "ui_settings_music_on";
			sH.GetComponent<SaveHandlerScript>().SetMusicState(true);
			cam.GetComponent<MusicHandlerScript>().EnableMusic();	
		}
	}
	
	/// <summary>
	/// When closed, the panel expands from 0 to 0.422 with no delay, and CheckRemoveSetting then
	/// queues a delayed collapse. When open, it collapses at once.
	/// </summary>
	public void ClickSettings () {
		if(settingsShown == false){
			
			GetComponent<TweenScale>().delay = 0f;
			GetComponent<TweenScale>().from.y = 0f;
			GetComponent<TweenScale>().to.y =  0.422f;
			GetComponent<TweenScale>().ResetToBeginning();
			GetComponent<TweenScale>().PlayForward();
			
			StartCoroutine(CheckRemoveSetting());
			
		}else{
			
			print("else");
			
			GetComponent<TweenScale>().from.y = 0.422f;
			GetComponent<TweenScale>().to.y =  0f;
			GetComponent<TweenScale>().delay =  0f;
			GetComponent<TweenScale>().ResetToBeginning();
			GetComponent<TweenScale>().PlayForward();
		}
	}
	
	/// <summary>
	/// Flips the open flag. It is kept separate from the tween calls, so callers must pair the two.
	/// </summary>
	public void ChangeShowStatus () {
		
		if(settingsShown == false){
			settingsShown = true;
		}else{
			settingsShown = false;
		}
		
	}

	public void ShowSettingStart () {
		StartCoroutine(ShowSettings());
	}
	
	/// <summary>
	/// Picks the direction from the flag like ClickSettings, but CheckRemoveSet reconfigures the
	/// same tween in the same frame.
	/// </summary>
	private IEnumerator ShowSettings () {
		
		print("penis");
		
		if(settingsShown == false){
			GetComponent<TweenScale>().from.y = 0f;
			GetComponent<TweenScale>().to.y =  0.422f;
			GetComponent<TweenScale>().ResetToBeginning();
			GetComponent<TweenScale>().PlayForward();
			
			CheckRemoveSet();
			yield return null;

		}else{
			GetComponent<TweenScale>().from.y = 0.422f;
			GetComponent<TweenScale>().to.y =  0f;
			GetComponent<TweenScale>().delay =  0f;
			GetComponent<TweenScale>().ResetToBeginning();
			GetComponent<TweenScale>().PlayForward();
			
			yield return null;
		}
		
		
	}
	
	/// <summary>
	/// Sets the tween to collapse from 0.422 to 0 after a 2 s delay.
	/// </summary>
	private void CheckRemoveSet () {
		
		GetComponent<TweenScale>().from.y = 0.422f;
		GetComponent<TweenScale>().to.y =  0f;
		GetComponent<TweenScale>().delay =  2f;
		GetComponent<TweenScale>().ResetToBeginning();
		GetComponent<TweenScale>().PlayForward();
	
	}
	
	/// <summary>
	/// After 0.3 s, the same tween is reset to collapse after a 2 s delay, so a panel opened by
	/// ClickSettings folds back on its own.
	/// </summary>
	private IEnumerator CheckRemoveSetting () {
	
		yield return new WaitForSeconds(0.3f);
		GetComponent<TweenScale>().from.y = 0.422f;
		GetComponent<TweenScale>().to.y =  0f;
		GetComponent<TweenScale>().delay =  2f;
		GetComponent<TweenScale>().ResetToBeginning();
		GetComponent<TweenScale>().PlayForward();
	
	}
}
