/*
 * Holds the light-version flag: at Start it shows every object in lightObjects for the light
 * version and hides them all otherwise.
 */
using UnityEngine;

public class GameVersion : MonoBehaviour {
	
	public bool lightVersion;
	public GameObject[] lightObjects;
	private int maxLevels = 9;

	// Use this for initialization
	void Start () {
		if(lightVersion){
			foreach(GameObject go in lightObjects){
				go.SetActive(true);
			}
		}else{
			
			foreach(GameObject go in lightObjects){
				go.SetActive(false);
			}
			
		}
	}
	
	public bool getLightVersion(){
		return lightVersion;
	}
	
	public int getMaxLevels(){
		return maxLevels;
	}
}
