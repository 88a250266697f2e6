/*
 * On start, passes this object to the HelpMe button's GetHintAndDisable; this needs an object
 * named HelpMe that carries a HelpMeButton.
 */
using UnityEngine;

public class SolvedHintScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject helpButton = GameObject.Find ("HelpMe");
		helpButton.GetComponent<HelpMeButton>().GetHintAndDisable(this.gameObject);

	}
}
