// Stands in for the laser line renderer: keeps the object the laser is drawn to, draws nothing.
using UnityEngine;

public class LineWave : MonoBehaviour {
	public GameObject targetOptional;
	
	public void SetTargetOptional(GameObject target) {
		targetOptional = target;
	}
}
