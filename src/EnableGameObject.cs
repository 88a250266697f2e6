/*
 * Activates the assigned object, and does nothing if none is assigned.
 */
using UnityEngine;

public class EnableGameObject : MonoBehaviour
{
	public GameObject enableObject;

	public void enableObj(){
		if(enableObject){
			enableObject.SetActive(true);
		}
	}
}
