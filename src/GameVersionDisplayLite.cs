/*
 * Caches the GameVersion component at Start; OpenStore only prints a message.
 */
using UnityEngine;

public class GameVersionDisplayLite : MonoBehaviour {
	
	GameVersion sV;

	// Use this for initialization
	void Start () {
		sV = GameObject.Find("SceneHandler").GetComponent<GameVersion>();
	}
	
	public void OpenStore(){
		print("HIT");
	}
}
