/*
 * Deactivates the assigned object when called. The object must be assigned.
 */
using UnityEngine;

public class DisableGameobject : MonoBehaviour
{
	public GameObject disableObject;

	public void disableObj(){
		disableObject.SetActive(false);
	}
}
