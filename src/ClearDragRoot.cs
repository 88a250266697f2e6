/*
 * Destroys every descendant of this object each time it is enabled.
 */
using UnityEngine;

public class ClearDragRoot : MonoBehaviour
{
	void OnEnable () {
		KillChildren();
	}
	
	public void KillChildren () {
		// The list includes this object's own transform, hence the skip below. Inactive children
		// are not returned.
		Transform[] t = GetComponentsInChildren<Transform>();
		foreach(Transform tran in t){
			if(tran == gameObject.transform){
				continue;
			}
			
			Destroy(tran.gameObject);
		}
	}    
}
