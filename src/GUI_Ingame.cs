/*
 * Handlers for in-game buttons. Each one forwards to SceneHandlerScript on the object named
 * SceneHandler, which Start looks up. Handlers called before Start has run would find sH unset.
 */
using UnityEngine;
using System.Collections;

public class GUI_Ingame : MonoBehaviour
{

	private GameObject sH;		//SceneHandler
	
	public GameObject player;
	public GameObject startButton;		//Saver to find gameObject
	public GameObject retryButton;
	public GameObject resetButton;
    
    // Use this for initialization
    void Start ()
	{
		sH = GameObject.Find ("SceneHandler");
	}
   
    /// <summary>
    /// Uses the handler's started flag to choose a first start or a reset-and-start.
    /// </summary>
    public void StartGame ()
    {
        //Start Game when try button is pressed
        if(sH.GetComponent<SceneHandlerScript>().GetGameStarted() == false){
	        sH.GetComponent<SceneHandlerScript>().StartTheLevel();
		}else{
			sH.GetComponent<SceneHandlerScript>().ResetAndStart();
		}
	}

    public void ResetScene ()
    {
        //reset current scene on button press
        sH.GetComponent<SceneHandlerScript>().ResetCurrentScene();     
    }
	
	public void BackToMenu () {
		StartCoroutine(BackToMenuNow());
	}
	
	/// <summary>
	/// Yielding null delays OpenMenu by one frame.
	/// </summary>
	private IEnumerator BackToMenuNow () {
		yield return null;
		sH.GetComponent<SceneHandlerScript>().OpenMenu();
	}
    
	public void OpenMenuFrPause () {
	
		sH.GetComponent<SceneHandlerScript>().OpenMenuFromPause();
	}
	
	public void OpenMenuFrWin () {
	
		sH.GetComponent<SceneHandlerScript>().OpenMenuFromWin();
	}
	
	public void RetryAfterWin () {
		sH.GetComponent<SceneHandlerScript>().RetryAfterWin();
	}
    
	public void PauseGame () {
	
		sH.GetComponent<SceneHandlerScript>().PauseGame();
	}
	
	public void ResumeGame () {
	
		sH.GetComponent<SceneHandlerScript>().ResumeGame();
	}
	
	public void ChooseLevel () {
		sH.GetComponent<SceneHandlerScript>().OpenChooseLevel();
	}
	
	public void OpenNextLevel () {
		sH.GetComponent<SceneHandlerScript>().OpenNextLevel();
	}
	
	/// <summary>
	/// Turns this object's own box collider back on.
	/// </summary>
	public void ActivateBoxCollider () {
		GetComponent<BoxCollider>().enabled = true;
	}
}
