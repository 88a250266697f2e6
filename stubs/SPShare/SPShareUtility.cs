// Stands in for the social sharing plug-in: logs what would be shared and shares nothing.
using UnityEngine;

public static class SPShareUtility {
	public static void FacebookShare(string message, Texture2D texture) {
		Log("Facebook", message, texture);
	}
	
	public static void TwitterShare(string message, Texture2D texture) {
		Log("Twitter", message, texture);
	}
	
	public static void ShareMedia(string caption, string message, Texture2D texture) {
		Log("Share (" + caption + ")", message, texture);
	}
	
	static void Log(string service, string message, Texture2D texture) {
		Debug.Log(service + " share not sent: " + message + (texture != null ? " [image " + texture.width + "x" + texture.height + "]" : ""));
	}
}
