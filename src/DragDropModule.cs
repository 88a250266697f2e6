/*
 * Handles dropping a dragged module. On a surface tagged Module that sits on the 50-unit grid, it
 * places a copy under ModulesOnField; otherwise it discards the dragged item. Placing copies this
 * item's rotation and relinks teleport pairs. If it replaces an existing module, it also updates
 * the matching ModuleOnStart entries and plays placeEffect there. Discarding plays the remove
 * sound, adds one to the copies value of the ModuleOnStart object with this name, and undoes
 * teleport links. The dragged object is destroyed on every path.
 */
using UnityEngine;

/// <summary>
/// Example drag & drop item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class DragDropModule : UIDragDropItem
{
	/// <summary>
	/// Instantiate the object and drop it onto the surface.
	/// </summary>
	public GameObject prefab;

	public GameObject placeEffect;

	protected override void OnDragDropRelease (GameObject surface)
	{
		if (surface != null)
		{
			/// Allow the module only to be palced, if the raster-position is matching
			// container only allows multiples of 50px grid size
			if (surface.gameObject.tag == "Module") {

				// Positions are rounded to two decimals before the modulo, so 150.004 becomes 150
				// and passes, while 125 leaves 25 and the module is discarded.
				if (Mathf.Round (surface.transform.localPosition.x * 100) / 100 % (50) != 0 ||
				    Mathf.Round (surface.transform.localPosition.y * 100) / 100 % (50) != 0) {
					DestroyModule ();
					return;
				}

				GameObject modulesOnField = GameObject.Find ("ModulesOnField");
				// The copy is made from this dragged object, not from prefab, and sits exactly
				// where the surface was.
				GameObject newM = NGUITools.AddChild (modulesOnField, gameObject);
				newM.transform.localPosition = surface.transform.localPosition;
				newM.gameObject.tag = "Module";
				newM.GetComponent<ModuleScript> ().SetFieldMode (true);
				newM.GetComponent<BoxCollider> ().enabled = true;
				// The copy can then be dragged anywhere and moves instead of cloning when picked
				// up again.
				newM.GetComponent<DragDropModule> ().restriction = Restriction.None;
				newM.name = gameObject.name;
				newM.GetComponent<UIDragDropItem> ().cloneOnDrag = false;
				/// Rotation specials 
				newM.transform.localEulerAngles = new Vector3 (0f, 0f, GetComponent<ModuleScript> ().GetRotationModule ());
				newM.GetComponent<ModuleScript> ().SetRotationModule (GetComponent<ModuleScript> ().GetRotationModule ());

				/// case modules on start 
				if (newM.name.StartsWith ("ModuleTeleportIn")) {
					newM.GetComponent<UIDragDropItem> ().teleportClone = true;
					GameObject modInDest = gameObject.GetComponent<ModuleScript> ().GetTeleportDestination ();
					newM.GetComponent<ModuleScript> ().SetTeleportDestination (modInDest);
					modInDest.transform.Find ("startLaser").gameObject.GetComponent<LineWave> ().SetTargetOptional (
						newM.transform.Find ("endLaser").gameObject);
					gameObject.GetComponent<ModuleScript> ().GetTeleportDestination ().GetComponent<ModuleScript> ().SetTeleportStart (newM);
				}
				/// case teleport out (opener)
				if (newM.name.StartsWith ("ModuleTeleportOut")) {
					newM.GetComponent<ModuleScript> ().SetTeleportStart 
							(gameObject.GetComponent<ModuleScript> ().GetTeleportStart ());
					gameObject.GetComponent<ModuleScript> ().SetTeleportDestination (newM);
					gameObject.GetComponent<ModuleScript> ().GetTeleportStart ().GetComponent<ModuleScript> ().SetTeleportDestination (newM);
				}

				// case new module
				if (surface.name != "ModuleEmpty") {
					if (surface.name.StartsWith ("ModuleTeleportOut")) {
						surface.GetComponent<ModuleScript> ().GetTeleportStart ().GetComponent<UIDragDropItem> ().teleportClone = true;
						surface.GetComponent<ModuleScript> ().GetTeleportStart ().GetComponent<UIDragDropItem> ().firstTimeCloned = true;
					}
					if (surface.name.StartsWith ("ModuleTeleportIn")) {
						NGUITools.Destroy (surface.GetComponent<ModuleScript> ().GetTeleportDestination ());
					}
					newM.GetComponent<UISprite> ().depth = 4; // assembly above field
					/// Increment the amount of modules of same type on field
					GameObject[] modulesOnStart = GameObject.FindGameObjectsWithTag ("ModuleOnStart");
					foreach (GameObject module in modulesOnStart) {
						if (module.name == surface.name) {
							module.GetComponent<ModuleScript> ().SetCopiesOnField (module.GetComponent<ModuleScript> ().GetCopiesOnField () + 1);
						}
					}

					// Particle system where the marked module stood, and delete marked module
					NGUITools.AddChild (modulesOnField, placeEffect).transform.localPosition = surface.transform.localPosition;
					NGUITools.Destroy (surface);
				} else {
					newM.GetComponent<UISprite> ().depth = 4; // assembly above field
				}
				sH.GetComponent<AudioHandlerScript> ().PlayPlaceModule ();

				// On an empty slot the effect becomes a child of the slot instead.
				if (surface.name == "ModuleEmpty") {
					CreatePlacingParticle (surface);
				}
				base.OnDragDropRelease (surface);
			} else {
				// Check if module from inventory was dragged back 
				sH.GetComponent<AudioHandlerScript> ().PlayRemoveModule ();

				GameObject[] modulesOnStart = GameObject.FindGameObjectsWithTag ("ModuleOnStart");
				foreach (GameObject module in modulesOnStart) {
					if (module.name == gameObject.name) {
						module.GetComponent<ModuleScript> ().SetCopiesOnField (module.GetComponent<ModuleScript> ().GetCopiesOnField () + 1);
					}
				}
				if (name.StartsWith ("ModuleTeleportIn")) {
					NGUITools.Destroy (GetComponent<ModuleScript> ().GetTeleportDestination ());
				}
				if (name.StartsWith ("ModuleTeleportOut")) {
					GetComponent<ModuleScript> ().GetTeleportStart ().GetComponent<UIDragDropItem> ().teleportClone = true;
					GetComponent<ModuleScript> ().GetTeleportStart ().GetComponent<UIDragDropItem> ().firstTimeCloned = true;
				}
				NGUITools.Destroy (gameObject);
			}
		} else {
			// Released over nothing.
			DestroyModule ();
		}
		NGUITools.Destroy (gameObject);
	}

	void DestroyModule ()
	{
		sH.GetComponent<AudioHandlerScript> ().PlayRemoveModule ();

		GameObject[] modulesOnStart = GameObject.FindGameObjectsWithTag ("ModuleOnStart");
		foreach (GameObject module in modulesOnStart) {
			if (module.name == gameObject.name) {
				module.GetComponent<ModuleScript> ().SetCopiesOnField (module.GetComponent<ModuleScript> ().GetCopiesOnField () + 1);
			}
		}
		if (name.StartsWith ("ModuleTeleportIn")) {
			NGUITools.Destroy (GetComponent<ModuleScript> ().GetTeleportDestination ());
		}
		if (name.StartsWith ("ModuleTeleportOut")) {
			GetComponent<ModuleScript> ().GetTeleportStart ().GetComponent<UIDragDropItem> ().teleportClone = true;
			GetComponent<ModuleScript> ().GetTeleportStart ().GetComponent<UIDragDropItem> ().firstTimeCloned = true;
		}
		NGUITools.Destroy (gameObject);
	}

	void CreatePlacingParticle (GameObject g)
	{
		NGUITools.AddChild (g, placeEffect);
	}
}
