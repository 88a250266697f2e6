using UnityEngine;

public class GUI_Escape : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// On Android the back key arrives as Escape. This opens the menu and plays the click
		// sound.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GetComponent<GUI_Menu>().OpenMenu();
			GetComponent<UIPlaySound>().PlaySound();
		}
	}
}
