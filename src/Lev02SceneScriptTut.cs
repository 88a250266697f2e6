/*
 * On enable, adds one instance of the tutorial water module prefab to the ModuleGrid side bar with
 * one copy available, and renames it to the prefab name so it drops the instantiation suffix.
 */
using UnityEngine;

public class Lev02SceneScriptTut : MonoBehaviour {
	
	private GameObject _moduleGrid;
	
	public GameObject tutWaterModule;

	private void OnEnable()
	{
		//Set up Modules on the left side bar
		_moduleGrid = GameObject.Find("ModuleGrid");
		
		GameObject waterMod = NGUITools.AddChild(_moduleGrid, tutWaterModule);
			
		waterMod.GetComponent<ModuleScript>().SetCopiesOnField(1);
		waterMod.name = tutWaterModule.name;
		
	}
	
}
