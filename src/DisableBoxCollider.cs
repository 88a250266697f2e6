/*
 * Turns off this object's BoxCollider when called, for example from a UI event.
 */
using UnityEngine;

public class DisableBoxCollider : MonoBehaviour
{

	public void DisableBox(){
		GetComponent<BoxCollider>().enabled = false;
	}
   
}
