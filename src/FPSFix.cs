/*
 * Asks the engine for a target of 60 frames per second on Awake.
 */
using UnityEngine;

public class FPSFix : MonoBehaviour
{
	void Awake () {
		Application.targetFrameRate = 60;
	}
}
