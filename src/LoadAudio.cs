using UnityEngine;

public class LoadAudio : MonoBehaviour {
	private GameObject sH;
	private AudioClip clip;
	
	//setting the audio clip that should be playing
	public enum _PlayClip{
		click01 = 0,
		click02,
		click03,
		back01,
		swipe01,
	};
	public _PlayClip PlayClip;
	
	// Use this for initialization
	void Start () {
		sH = GameObject.Find("SceneHandler");
		
		//play a UIPlaySound
		if(GetComponent<UIPlaySound>()) {
			if(PlayClip == _PlayClip.click01){
				GetComponent<UIPlaySound>().audioClip = sH.GetComponent<AudioHandlerScript>().GetClick01();
			}
			
			if(PlayClip == _PlayClip.click02){
				GetComponent<UIPlaySound>().audioClip = sH.GetComponent<AudioHandlerScript>().GetClick02();
			}
			
			if(PlayClip == _PlayClip.click03){
				GetComponent<UIPlaySound>().audioClip = sH.GetComponent<AudioHandlerScript>().GetClick03();
			}
			
			if(PlayClip == _PlayClip.back01){
				GetComponent<UIPlaySound>().audioClip = sH.GetComponent<AudioHandlerScript>().GetBack01();
			}
		} else {
			//play Swipe UIPlaySound Sound for slider
			if(PlayClip == _PlayClip.swipe01){
				GetComponent<AudioSource>().clip = sH.GetComponent<AudioHandlerScript>().GetSwipe01();
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
