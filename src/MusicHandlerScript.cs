/*
 * Crossfades three music sources (in-game, menu and win) according to the saved music flag on
 * SceneHandler. Each Enable method stops any running fade and starts one coroutine. That coroutine
 * raises its source by fixed steps every 0.01 s and lowers the others, then pins the target at
 * musicVolume and the others at 0. EnableMusic picks a fade from whichever of the Menu, GameMode
 * or WinMenu objects exists, and DisableMusic sets all three to zero.
 */
using UnityEngine;
using System.Collections;

public class MusicHandlerScript : MonoBehaviour {
	enum MusicState{
		ingame = 0,
		outgame = 1,
		win = 2,
	};
	
	public AudioSource inGameSource;
	public AudioSource outGameSource;
	public AudioSource winMenuSource;
	
	public AudioClip[] inGameClip;
	
	public float musicVolume = 0.4f;
	
	private bool musicOn = true;
	
	MusicState mState;
	GameObject sH;
	
	// retrieve data from Save handler script
	void OnEnable()
	{
		sH = GameObject.Find("SceneHandler");
		musicOn = sH.GetComponent<SaveHandlerScript>().GetMusicState();
	}
	
	public void StartInGameMusic()
	{
	}
	
	public void EnableInGameMusic()
	{
		// Stopping first keeps two fades from fighting over the same volumes.
		StopAllCoroutines();
		StartCoroutine(EnableInGameMusicNow());
	}
	
	public void EnableOutGameMusic()
	{
		StopAllCoroutines();
		StartCoroutine(EnableOutGameMusicNow());
	}
	
	public void EnableWinGameMusic()
	{
		StopAllCoroutines();
		StartCoroutine(EnableWinGameMusicNow());
	}
	
	public IEnumerator EnableInGameMusicNow()
	{
		// If SceneHandler has not been found yet, it searches again, waits 0.1 s and calls
		// EnableInGameMusic again.
		if(!sH) {
			sH = GameObject.Find("SceneHandler");
			yield return new WaitForSeconds(0.1f);
			EnableInGameMusic();
		}
		
		if(sH.GetComponent<SaveHandlerScript>().GetMusicState() == true ) {
			int currentLevel = sH.GetComponent<SceneHandlerScript>().GetCurrentSceneCount();
			// Each chapter covers nine levels: levels 1 to 9 give index 0 and levels 10 to 18 give
			// 1, e.g. level 12 gives (12-1)/9 = 1. inGameClip needs an entry for every chapter
			// reached.
			int currentChapter = (currentLevel - 1) / 9;
			inGameSource.clip = inGameClip[currentChapter];
			inGameSource.enabled = false;
			inGameSource.enabled = true;
			// At 0.0025 per 0.01 s step, rising from 0 to the default 0.4 takes 160 steps, about
			// 1.6 s plus frame time; the win source falls twice as fast.
			while(inGameSource.volume < musicVolume)
			{
				
				inGameSource.volume += 0.0025f;
				if(outGameSource.volume > 0f) {
					outGameSource.volume -= 0.0025f;
				}
				if(winMenuSource.volume > 0f) {
					winMenuSource.volume -= 0.005f;
				}
				yield return new WaitForSeconds(0.01f);
			}
			// The steps can overshoot or stop short, so the final volumes are set exactly.
			inGameSource.volume = musicVolume;
			outGameSource.volume = 0f;
			winMenuSource.volume = 0f;
		}
	}
	
	public IEnumerator EnableOutGameMusicNow()
	{
		if(sH.GetComponent<SaveHandlerScript>().GetMusicState() == true ) {
			while(outGameSource.volume < musicVolume)
			{
				
				outGameSource.volume += 0.0025f;
				if(inGameSource.volume > 0f) {
					inGameSource.volume -= 0.0025f;
				}
				if(winMenuSource.volume > 0f) {
					winMenuSource.volume -= 0.005f;
				}
				yield return new WaitForSeconds(0.01f);
			}
			outGameSource.volume = musicVolume;
			inGameSource.volume = 0f;
			winMenuSource.volume = 0f;
		}
	}
	
	public IEnumerator EnableWinGameMusicNow()
	{
		// Win music starts only after a one-second wait.
		yield return new WaitForSeconds(1.0f);
		if(sH.GetComponent<SaveHandlerScript>().GetMusicState() == true ) {
			winMenuSource.time = 0f;
			winMenuSource.Play();
			while(winMenuSource.volume < musicVolume)
			{
				
				// Win music rises ten times faster than the others: 0.025 per step reaches 0.4 in
				// 16 steps.
				winMenuSource.volume += 0.025f;
				if(inGameSource.volume > 0f) {
					inGameSource.volume -= 0.0025f;
				}
				if(outGameSource.volume > 0f) {
					outGameSource.volume -= 0.0025f;
				}
				yield return new WaitForSeconds(0.01f);
			}
			winMenuSource.volume = musicVolume;
			inGameSource.volume = 0f;
			outGameSource.volume = 0f;
		}
	}
	
	public void EnableMusic()
	{
		StopAllCoroutines();
		// Menu takes priority, then GameMode, then WinMenu; if none of them exists, no fade
		// starts.
		if(GameObject.Find("Menu")) {
			EnableOutGameMusic();
		} else if(GameObject.Find("GameMode")) {
			EnableInGameMusic();
		}  else if(GameObject.Find("WinMenu")) {
			EnableWinGameMusic();
		}
	}
	
	public void DisableMusic()
	{
		StopAllCoroutines();
		// Only the volumes drop; the sources keep playing silently.
		winMenuSource.volume = 0f;
		inGameSource.volume = 0f;
		outGameSource.volume = 0f;
	}
}
