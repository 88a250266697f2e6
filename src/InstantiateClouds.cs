/*
 * Spawns the cloud effect as a child of this object.
 */
using UnityEngine;

public class InstantiateClouds : MonoBehaviour {
	
	public GameObject cloudExpl;

	public void MakeClouds () {
		
		// The spawn position does not matter because the effect is then parented here and given a
		// local position of zero and a scale of one.
		GameObject explosion = Instantiate(cloudExpl, this.transform.localPosition, Quaternion.identity) as GameObject;
		explosion.transform.parent = gameObject.transform;
		explosion.transform.localPosition = Vector3.zero;
		explosion.transform.localScale = new Vector3(1, 1, 1);
	}
}
