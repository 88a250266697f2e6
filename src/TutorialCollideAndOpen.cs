/*
 * Watches for an object with a given name by giving itself a trigger BoxCollider on a loop. When
 * the named object enters the trigger, it activates one object and hides another.
 */
using UnityEngine;
using System.Collections;

public class TutorialCollideAndOpen : MonoBehaviour {
	
	public GameObject openAfterCollide;
	public GameObject closeAfterCollide;
	public string collideName;

	
	void Start () {
		
		StartCoroutine(SwitchingCollider());
	}
	
	/// <summary>
	/// The loop repeats while the object is active: it waits 0.1s with no collider, then keeps a
	/// trigger collider for 0.5s and destroys it.
	/// </summary>
	IEnumerator SwitchingCollider() {

		while(true) {
			yield return new WaitForSeconds(0.1f);
			gameObject.AddComponent<BoxCollider>();
			gameObject.GetComponent<BoxCollider>().isTrigger = true;
			
			yield return new WaitForSeconds(0.5f);
			Destroy(gameObject.GetComponent<BoxCollider>());
		}
		
	}
	
	void OnTriggerEnter(Collider other) {	
		
		// The match is on the exact GameObject name, so clones or renamed objects will not match.
		if(other.gameObject.name == collideName) {
			if(openAfterCollide != null) openAfterCollide.SetActive(true);
			closeAfterCollide.SetActive(false);
			
		}
		
	}
	

}
