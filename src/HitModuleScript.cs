/*
 * Trigger zone on a child of an objective: when a PlayerBehavior object enters, the player's
 * stance string picks DoWater, DoLightning or DoFire on the parent's ObjectiveBehavior, passing
 * the player along.
 */
using UnityEngine;


public class HitModuleScript : MonoBehaviour {
	
	public GameObject target;
	
	
	mStatus _mStatus;
	enum mStatus{
		normal,
		cooling,
		energy,
		poison
	}
	
	
	void OnEnable(){
		target = transform.parent.gameObject;
		_mStatus = mStatus.normal;
		
		// The status comes from this object's own name and any other name stays normal; the
		// trigger code below reads only the player's stance.
		if(name == "hit_module_cooling"){
			_mStatus = mStatus.cooling;
		}else if(name == "hit_module_energy"){
			_mStatus = mStatus.energy;
		}else if(name == "hit_module_poison"){
			_mStatus = mStatus.poison;
		}
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.GetComponent<PlayerBehavior>()){
			
			if(other.gameObject.GetComponent<PlayerBehavior>().GetPlayerStance () == "water"){
				if(target.GetComponent<ObjectiveBehavior>()){
					target.GetComponent<ObjectiveBehavior>().DoWater(other.gameObject);
				}
			}
			if(other.gameObject.GetComponent<PlayerBehavior>().GetPlayerStance () == "lightning"){
				if(target.GetComponent<ObjectiveBehavior>()){
					target.GetComponent<ObjectiveBehavior>().DoLightning(other.gameObject);
				}
			}
			if(other.gameObject.GetComponent<PlayerBehavior>().GetPlayerStance () == "fire"){
				if(target.GetComponent<ObjectiveBehavior>()){
					target.GetComponent<ObjectiveBehavior>().DoFire(other.gameObject);
				}
			}
			
		}
	}
	
	
}
