/*
 * Builds a share message from the current level number and a store link chosen by platform in
 * Start. It hands the message and ImageToShare to SPShareUtility's Facebook, Twitter or native
 * share call.
 */
using UnityEngine;

public class SocialShare : MonoBehaviour {	
	//Social Share Variables
	private string shareLink;
	
	public Texture2D ImageToShare;
	
	
	
	// Use this for initialization
	void Start () {
		// On any platform other than Android or iPhone, shareLink stays null, so the messages end
		// in "at " with no link.
		if (Application.platform == RuntimePlatform.Android) {
			shareLink = "https://play.google.com/store/apps/details?id=com.daltara.cloudwire";
		} else if (Application.platform == RuntimePlatform.IPhonePlayer ){
			shareLink = "https://play.google.com/store/apps/details?id=com.daltara.cloudwire"; 
		}
		
	}
	
	
	public void FacebookShare()
	{
		
		string message = "OMG! I solved level " + SceneHandlerScript.Instance.GetCurrentSceneCount() + " in Cloudwire! Check it out ";
		message += "at " + shareLink;
		
		SPShareUtility.FacebookShare(message, ImageToShare);
	}
	
	public void TwitterShare()
	{	
		string message = "OMG! I solved level " + SceneHandlerScript.Instance.GetCurrentSceneCount() + " in Cloudwire! Check it out ";
		message += "at " + shareLink;
		
		SPShareUtility.TwitterShare(message, ImageToShare);
		
	}
	
	public void NativeShare()
	{
		string message = "OMG! I solved level " + SceneHandlerScript.Instance.GetCurrentSceneCount() + " in Cloudwire! Check it out ";
		message += "at " + shareLink;
		
		
		SPShareUtility.ShareMedia("Space Driller", message ,ImageToShare);
		
	}
	
	
	
	
}
