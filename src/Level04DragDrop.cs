/*
 * Handles drops the same way as the level-two drop item, except for the tutorial step: a drop onto
 * the surface named ModuleEmptyRight removes Hint02_lvl4 if it exists. A Module-tagged surface
 * receives a field copy of this item, and a named module being replaced is destroyed and refunded
 * to its ModuleOnStart counter. Any other surface, or none, refunds this item's own copy. The
 * dragged object is destroyed at the end.
 */
using UnityEngine;

/// <summary>
/// Drag and drop item, that should be on the module bar. Handles the drag drop event and manipulates them accordingly.
/// </summary>
[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class Level04DragDrop : UIDragDropItem
{
	public GameObject prefab;
	public GameObject hint01;
	public GameObject hint02;
	

	/// <summary>
	/// Check to see if we're dropped onto a grid, and if so, swap places with it.
	/// </summary>
	protected override void OnDragDropRelease(GameObject surface)
	{
		if (surface != null)
		{
			if (surface.gameObject.tag == "Module")
			{
				// Only the right-hand empty slot clears this hint; drops on other slots leave it
				// in place.
				if(surface.gameObject.name == "ModuleEmptyRight"){
					if(GameObject.Find("Hint02_lvl4")){
						GameObject hind02 = GameObject.Find("Hint02_lvl4");
						NGUITools.Destroy(hind02);
					}
				}
				
				GameObject onFieldParent = GameObject.Find("ModulesOnField");
				// The copy goes under ModulesOnField at the surface's local position and becomes a
				// freely draggable field module that does not clone.
				GameObject instance = NGUITools.AddChild(onFieldParent, base.gameObject);

				instance.transform.localPosition = surface.transform.localPosition;
				instance.gameObject.tag = "Module";
				instance.GetComponent<ModuleScript>().SetFieldMode(true);

				instance.GetComponent<BoxCollider>().enabled = true;
				
				instance.GetComponent<Level04DragDrop>().restriction = Restriction.None;
				
				// Refunds are matched by name, so the copy keeps the source name.
				instance.name = this.name;
				instance.GetComponent<UIDragDropItem>().cloneOnDrag = false;
				
				// A surface other than ModuleEmpty is a placed module being replaced, so it is
				// destroyed and its type's start counter rises by one.
				if(surface.name != "ModuleEmpty") {
					NGUITools.Destroy(surface);
					
					instance.GetComponent<UISprite>().depth = 4;
					
					GameObject[] onStartArray = GameObject.FindGameObjectsWithTag("ModuleOnStart");
					foreach(GameObject obj in onStartArray)
					{
						if(obj.name == surface.name)
						{
							obj.GetComponent<ModuleScript>().SetCopiesOnField(obj.GetComponent<ModuleScript>().GetCopiesOnField() + 1);
						}
					}
				} else {
					instance.GetComponent<UISprite>().depth = 4;
				}
				base.OnDragDropRelease(surface);
			
			} else {
				
				// Dropped off the grid, so this module's copy goes back to every start entry with
				// the same name.
				GameObject[] onStartArray = GameObject.FindGameObjectsWithTag("ModuleOnStart");
				foreach(GameObject obj in onStartArray)
				{
					if(obj.name == this.name)
					{
						
						obj.GetComponent<ModuleScript>().SetCopiesOnField(obj.GetComponent<ModuleScript>().GetCopiesOnField() + 1);
					}
				}
				
				NGUITools.Destroy(this.gameObject);
			}
		}
		else
		{
			// Released over nothing, which gets the same refund as a miss.
			GameObject[] onStartArray = GameObject.FindGameObjectsWithTag("ModuleOnStart");
			foreach(GameObject obj in onStartArray)
			{
				if(obj.name == this.name)
				{
					
					obj.GetComponent<ModuleScript>().SetCopiesOnField(obj.GetComponent<ModuleScript>().GetCopiesOnField() + 1);
				}
			}
			
			NGUITools.Destroy(this.gameObject);
		}
		
		NGUITools.Destroy(this.gameObject);
	}
}
