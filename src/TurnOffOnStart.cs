using UnityEngine;

public class TurnOffOnStart : MonoBehaviour {

	// Use this for initialization
	void Awake() {
        // Awake runs only once, so later reactivations are not undone.
        gameObject.SetActive(false);
		
	}
}
