using UnityEngine;

public class RandomVirusAnimation : MonoBehaviour {

	public bool slowAnim = false;

	// Use this for initialization
	void Start () {
		// Random speeds keep copies out of step. slowAnim picks a much slower range.
		if(slowAnim == true){
			GetComponent<Animator>().speed = Random.Range(0.07f, 0.1f);
		}else{
			GetComponent<Animator>().speed = Random.Range(0.8f, 1.1f);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
