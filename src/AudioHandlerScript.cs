/*
 * Central sound-effect player. Callers use the named Play methods, each of which passes one clip
 * and a base volume to PlaySound; PlaySound puts the clip on the first idle of four AudioSources
 * and scales its volume by effectVolume. On enable, the saved sound flag from the
 * SaveHandlerScript on this object sets effectVolume to 1 or 0, and the saved music flag switches
 * the main camera's MusicHandlerScript on or off. The clip getters let UI components take
 * interface sounds from this one object.
 */
using UnityEngine;

public class AudioHandlerScript : MonoBehaviour {
	//Add for every AudioSource/Group a type
	public enum _Interface{
		Interface = 0,
	};
	
	public enum _WinMenu{
		WinMenu = 0,
	};
	
	public enum _VirusSounds{
		VirusSounds = 0,
	};
	
	public enum _Modules{
		Modules = 0,
	};
	
	public enum _Cloud{
		Cloud = 0,
	};
	
	private GameObject cam;
	
	//AudioSource declaration
	public AudioSource audioSource1; //save SFX Channel 1
	public AudioSource audioSource2;
	public AudioSource audioSource3;
	public AudioSource audioSource4;
	
	//AudioGroups and sounds are declared here
	
	public _Interface Interface;
	public AudioClip click01; //choose/start level
	public AudioClip click02; //start level
	public AudioClip click03; //reset/change go back to main menu
	public AudioClip back01;
	public AudioClip swipe01;
	
	public _WinMenu WinMenu;
	public AudioClip cloudExplosion;
	public AudioClip highScoreExplosion;
	
	public _VirusSounds VirusSounds;
	public AudioClip bugDie;
	public AudioClip coinCollected;
	
	public _Modules Modules;
	public AudioClip placeModule;
	public AudioClip removeModule;
	public AudioClip directModule;
	
	public _Cloud Cloud;
	public AudioClip cloudDie;
	public AudioClip cloudCharge;
	public AudioClip cloudWater;
	public AudioClip cloudTeleportBeam;
	
	
	//Variables are stored here
	public float effectVolume = 1.0f;
	
	//Getter methods for all the AudioClips
	public AudioClip GetClick01()
	{
		return click01;
	}
	
	public AudioClip GetClick02()
	{
		return click02;
	}
	
	public AudioClip GetClick03()
	{
		return click03;
	}
	
	public AudioClip GetBack01()
	{
		return back01;
	}
	
	public AudioClip GetSwipe01()
	{
		return swipe01;
	}
	
	//Getter/Setter for "settings"-Manipulation
	public void SetEffectVolume(float vol)
	{
		// effectVolume multiplies every volume handed to PlaySound, so 0 mutes new effects while
		// channels still play them silently; OnEnable sets only 1 or 0, but any float is accepted
		// here.
		effectVolume = vol;
	}
	public float GetEffectVolume()
	{
		return effectVolume;
	}
	
	void OnEnable()
	{
		// Needs an object tagged MainCamera that carries a MusicHandlerScript, and a
		// SaveHandlerScript on this object; if either is missing a NullReferenceException is
		// thrown below.
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		
		// Sound on gives full effect volume and sound off gives zero, and every later PlaySound
		// call uses that value.
		if(this.GetComponent<SaveHandlerScript>().GetSoundState()==true) {
			SetEffectVolume(1.0f);
		}
		if(this.GetComponent<SaveHandlerScript>().GetSoundState()==false) {
			SetEffectVolume(0.0f);
		}
		if(this.GetComponent<SaveHandlerScript>().GetMusicState()==true) {
			cam.GetComponent<MusicHandlerScript>().EnableMusic();
		}
		
		if(this.GetComponent<SaveHandlerScript>().GetMusicState()==false) {
			cam.GetComponent<MusicHandlerScript>().DisableMusic();
		}
	}
	
	/* AudioSource handler for playing sounds. Always assigns a free AudioSource Channel to the sound that is supposed
	 * to be played. If all AudioSources are in use, the last channel is reused */
	public void PlaySound(AudioClip clip, float vol)
	{
		// Channels 1 to 3 are checked in order, and the first one not playing takes the clip.
		// Example: with 1 and 2 busy and 3 idle, the clip plays on 3 at vol times effectVolume,
		// e.g. 0.5 times 1.0 = 0.5.
		if(!audioSource1.isPlaying) 
		{
			audioSource1.clip = clip;
   			audioSource1.volume = (vol * effectVolume);
    		audioSource1.Play();
		}
		else if(!audioSource2.isPlaying) 
		{
			audioSource2.clip = clip;
   			audioSource2.volume = (vol * effectVolume);
    		audioSource2.Play();
		}
		else if(!audioSource3.isPlaying) 
		{
			audioSource3.clip = clip;
   			audioSource3.volume = (vol * effectVolume);
    		audioSource3.Play();
		}
		else {
			audioSource4.clip = clip;
   			audioSource4.volume = (vol * effectVolume);
    		audioSource4.Play();
		}
	}
	
	
	public void PlayBugDie()
	{
		PlaySound(bugDie, 1.0f);
	}
	
	public void PlayCloudDie()
	{
		PlaySound(cloudDie, 1.0f);
	}
	
	public void PlayPlaceModule()
	{
		PlaySound(placeModule, 1.0f);
	}
	
	public void PlayRemoveModule()
	{
		PlaySound(removeModule, 1.0f);
	}
	
	public void PlayDirectModule()
	{
		PlaySound(directModule, 1.0f);
	}
	
	public void PlayCloudExplosion()
	{
		PlaySound(cloudExplosion, 1.0f);
	}
	
	public void PlayHighScoreExplosion()
	{
		PlaySound(highScoreExplosion, 1.0f);
	}
	
	public void PlayCollected()
	{
		PlaySound(coinCollected, 1.0f);
	}
	
	public void PlayCloudCharge()
	{
		// This is the only wrapper with a base volume below 1, so with effects on it plays at 0.5.
		PlaySound(cloudCharge, 0.5f);
	}
	
	public void PlayCloudWater()
	{
		PlaySound(cloudWater, 1.0f);
	}
	
	public void PlayCloudTeleportBeam()
	{
		PlaySound(cloudTeleportBeam, 1.0f);
	}
}
