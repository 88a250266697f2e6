/*
 * Checks the Escape key every frame. On a press it plays the click sound and asks the scene
 * handler to pause.
 */
using UnityEngine;

public class GUI_PauseGameEscape : MonoBehaviour
{
	private GameObject sH;
	
	void OnEnable () {
		// The handler is looked up again each time this is enabled.
		sH = GameObject.Find("SceneHandler");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			GetComponent<UIPlaySound>().PlaySound();
			sH.GetComponent<SceneHandlerScript>().PauseGame();
			
		}
	}
}
