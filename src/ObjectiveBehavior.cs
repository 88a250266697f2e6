/*
 * Makes a level objective react to a player that enters its trigger, according to the player's
 * element stance. Water puts out an env_burns object, and lightning either charges an
 * env_powerSupply or counts a hit on an env_door. Objectives set to charge add themselves to their
 * target's neededCharges on enable. A lightning hit on a power supply then calls ChargeIt on that
 * target, and an object named exactly env_door is deactivated when its count reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectiveBehavior : MonoBehaviour {
	
	public enum _Charging {notCharge, charge}; 
	private GameObject sH;
	public GameObject chargedParticles;
	public _Charging Charging = _Charging.notCharge;
	public GameObject chargeSomething;
	public int neededCharges;
	private int energyNeeded;
	public float waitUntilFinished = 1f;
	// Use this for initialization
	void OnEnable () {
		sH = GameObject.Find ("SceneHandler");
		// energyNeeded is copied once here. Chargers that call AddCharger after this raise only
		// neededCharges, not energyNeeded.
		energyNeeded = neededCharges;
		
		if(Charging == _Charging.charge){
			chargeSomething.GetComponent<ObjectiveBehavior>().AddCharger();
		}

	}
	
	public void AddCharger(){
		neededCharges++;
	}
	
	public void ChargeIt(){
		neededCharges--;
		// Matches the exact name, while DoLightning uses StartsWith, so a door with a suffixed
		// name is never deactivated here.
		if (neededCharges <= 0 && name == "env_door") {
			gameObject.SetActive(false);
		}
	}

	public void DoWater (GameObject collidingPlayer){
		if (name == "env_burns") {
			transform.Find ("env_flames").gameObject.SetActive (false);
			GameObject p = collidingPlayer.GetComponent<PlayerBehavior>().GetFireParticle(); 
			NGUITools.AddChild(gameObject, p); 
			sH.GetComponent<AudioHandlerScript>().PlayCloudWater();
			DoneCorrectly(collidingPlayer);
		}
	}
	public void DoFire (GameObject collidingPlayer){
		
	}
	public void DoLightning (GameObject collidingPlayer){
		if (name == "env_powerSupply") {
			transform.Find ("reactor_charged").gameObject.SetActive (true);
			GameObject p = collidingPlayer.GetComponent<PlayerBehavior>().GetChargeIt(); 
			NGUITools.AddChild(gameObject, p); 
			DoneCorrectly(collidingPlayer);
			if(Charging == _Charging.charge){
				chargeSomething.GetComponent<ObjectiveBehavior>().ChargeIt();
			}
			sH.GetComponent<AudioHandlerScript>().PlayCloudCharge();
		}
		if(name.StartsWith("env_door")){
			// Counts direct lightning hits separately from chargers. With neededCharges 2 at
			// enable, the second hit starts the door's position tween.
			energyNeeded--;
			if(energyNeeded <= 0){
				GetComponent<TweenPosition>().PlayForward();
			}
			DoneCorrectly(collidingPlayer);
			sH.GetComponent<AudioHandlerScript>().PlayCloudCharge();
		}
	}

	private void DoneCorrectly(GameObject collPlayer){
		// Disabling the collider stops the same objective from triggering again. The player is
		// reset and the scene is notified.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		collPlayer.GetComponent<PlayerBehavior>().SetBacktoNormal();
		StartCoroutine (AccomplishIt ());
	}
	
	public void Accomplished(){
		StartCoroutine (AccomplishIt ());
	}

	private IEnumerator AccomplishIt(){
		// Runs at once when the coroutine starts, before its only yield.
		sH.GetComponent<SceneHandlerScript>().ObjectiveAccomplished();
        yield return null;
    }

	void OnTriggerEnter(Collider other) {       
		if (other.gameObject.GetComponent<PlayerBehavior>()) {
			// The stance is compared as a string, and a fire stance currently reaches the empty
			// DoFire.
			if(other.gameObject.GetComponent<PlayerBehavior>().GetPlayerStance() == "water"){
				DoWater(other.gameObject);
			}
			if(other.gameObject.GetComponent<PlayerBehavior>().GetPlayerStance() == "lightning"){
				DoLightning(other.gameObject);
			}
			if(other.gameObject.GetComponent<PlayerBehavior>().GetPlayerStance() == "fire"){
				DoFire(other.gameObject);
			}
		}
	}
}
