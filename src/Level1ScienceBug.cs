/*
 * Runs a scripted intro dialogue inside a single coroutine that Start launches. The coroutine
 * shows one line at a time in the UILabel on sText, then polls the clicked flag each frame.
 * TextClicked sets the flag, and the coroutine clears it before it moves on. Each step replays the
 * TweenScale on sSprite. After the last line it calls TutorialScript.ActivateHint01 on
 * tutorialMain and deactivates its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class Level1ScienceBug : MonoBehaviour {

	public GameObject sText;
	public GameObject sSprite;
	/// <summary>
	/// The flag is shared between TextClicked and the coroutine. Several clicks before the next
	/// poll count as one step, because the flag is only a bool and is cleared after each wait.
	/// </summary>
	public bool clicked;

	public GameObject tutorialMain; 

	void Start () {
		StartCoroutine(StartTalk());
	}

	IEnumerator StartTalk() {
		sText.GetComponent<UILabel>().text = "hello commander";
		// This yields until the next frame and checks again, so a line stays on screen for as long
		// as it takes the player to click.
		while (!clicked) { yield return null; }
		clicked = false;

		// The reset comes before PlayForward so the scale animation starts over from its start
		// value on every line and does not stop at its end state.
		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "our land needs your help";
		while (!clicked) { yield return null; }
		clicked = false;

		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "the enemy seeks to destroy it";
		while (!clicked) { yield return null; }
		clicked = false;

		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "while our constructions need maintenance";
		while (!clicked) { yield return null; }
		clicked = false;

		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "well, in fact they just stay around...";
		while (!clicked) { yield return null; }
		clicked = false;

		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "...and some mistakes were made during development";
		while (!clicked) { yield return null; }
		clicked = false;

		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "But hey.. lets kill them and correct my... eehm the mistakes";
		while (!clicked) { yield return null; }
		clicked = false;

		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "To do so I invented a cloud to follow your lead";
		while (!clicked) { yield return null; }
		clicked = false;

		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "It functions like a wire and brings things together";
		while (!clicked) { yield return null; }
		clicked = false;

		sSprite.GetComponent<TweenScale>().ResetToBeginning ();
		sSprite.GetComponent<TweenScale>().PlayForward ();

		sText.GetComponent<UILabel>().text = "I call it CLOUDWIRE";
		while (!clicked) { yield return null; }
		clicked = false;

		// After the final line the sprite plays in reverse, shrinking away instead of popping
		// again: reversed first, the reset starts it from its full size.
		sSprite.GetComponent<TweenScale>().PlayReverse ();
		sSprite.GetComponent<TweenScale>().ResetToBeginning ();

		// tutorialMain needs a TutorialScript component here, otherwise GetComponent returns null
		// and the call fails.
		tutorialMain.GetComponent<TutorialScript>().ActivateHint01();



		// Deactivating the object hides the dialogue and also stops any coroutines still running
		// on this behaviour.
		gameObject.SetActive(false);
	}

	public void TextClicked() {
		clicked = true;
	}
}
