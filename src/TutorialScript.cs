/*
 * Steps the tutorial through three hint objects and pauses or resumes the game through the global
 * Time.timeScale. Every public entry point first hides a "StartTUT" object. The expected order is
 * hint 1, then hint 2, which pauses, then hint 3, which briefly resumes and then pauses again, and
 * finally DeactivateHint03, which resumes.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour {

	public GameObject hint01;
	public GameObject hint02;
	public GameObject hint03;

	public GameObject playBlocker;

	GameObject startButton;
	
	void OnEnable () {

	}

	public void ActivateHint01() {
		DeactivateStartButton();
		hint01.SetActive(true);
	}

	public void ActivateHint02 () {
		DeactivateStartButton();
		hint01.SetActive(false);
		hint02.SetActive(true);
		playBlocker.SetActive (true);
		// A timeScale of 0 freezes scaled-time updates until ActivateHint03 or DeactivateHint03
		// sets it back to 1.
		Time.timeScale = 0f;
	}

	public void ActivateHint03 () {
		DeactivateStartButton();
		StartCoroutine(ActivateH03());
	}

	/// <summary>
	/// Time has to be resumed before the wait, because WaitForSeconds counts scaled time and would
	/// never finish at a timeScale of 0.
	/// </summary>
	IEnumerator ActivateH03() {
		DeactivateStartButton();
		Time.timeScale = 1f;
		hint02.SetActive(false);
		yield return new WaitForSeconds(1f);
		hint03.SetActive(true);
		Time.timeScale = 0f;
	}

	public void DeactivateHint03 () {
		DeactivateStartButton();
		Time.timeScale = 1f;
		hint03.SetActive(false);
	}

	public void DeactivateHint02_TUT02 () {
		DeactivateStartButton();
		// The local variable shadows the hint02 field. Find matches only an active object with
		// exactly this name.
		GameObject hint02 = GameObject.Find("Hint02(Clone)");
		if(hint02 != null) hint02.SetActive(false);
	}

	public void DisableHint01() {
		DeactivateStartButton();
		NGUITools.Destroy(hint01);
	}

	void DeactivateStartButton () {
		// Find returns only active objects, so once this one is hidden, later calls do nothing.
		if(GameObject.Find ("StartTUT")) GameObject.Find ("StartTUT").SetActive (false);
	}
}
