using UnityEngine;

public class GUI_QuitGame : MonoBehaviour
{
    
	// Use this for initialization
	void Start ()
	{
       
	}
    
	// Update is called once per frame
	void Update ()
	{
		// The back key quits. In the editor Quit is ignored, so only the sound plays.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			print("quit");
			Application.Quit();
			GetComponent<UIPlaySound>().PlaySound();
		}
	}
    
	public void QuitLevel ()
	{
		print("quit");
		Application.Quit();
	}
}
