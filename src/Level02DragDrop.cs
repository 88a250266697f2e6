/*
 * Drop handler for module items. A drop on a Module-tagged surface places a field copy of this
 * item at that surface's position. A drop anywhere else, or on nothing, returns one copy to the
 * matching ModuleOnStart counter. On the first placement while Hint01 exists, that hint is
 * replaced by a rotated hint02 under Tutorial. Dropping onto a placed module other than
 * ModuleEmpty destroys it and refunds that module's type, matching start entries by name.
 */
using UnityEngine;

/// <summary>
/// Drag and drop item, that should be on the module bar. Handles the drag drop event and manipulates them accordingly.
/// </summary>
[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class Level02DragDrop : UIDragDropItem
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
				//Hint01 for the first module
				if(GameObject.Find("Hint01")){
					// Hint01's presence marks the first placement; once it is destroyed, later
					// drops skip this block.
					GameObject hind01 = GameObject.Find("Hint01");
					GameObject tut = GameObject.Find("Tutorial");
					GameObject hind02 = NGUITools.AddChild(tut, hint02);
					// hint02 sits 380 units left of the Tutorial centre and is rotated 90 degrees
					// about Z.
					hind02.transform.localPosition = new Vector3(-380f, 0f,0f);
					hind02.transform.localEulerAngles = new Vector3(0f, 0f,90f);

					NGUITools.Destroy(hind01);
				}
				
			
				GameObject onFieldParent = GameObject.Find("ModulesOnField");
				// The field instance is a copy of this dragged object, parented under
				// ModulesOnField. It is tagged Module so later drops can target it, has its
				// collider on, can be dragged freely and does not clone on drag.
				GameObject instance = NGUITools.AddChild(onFieldParent, base.gameObject);
				
				instance.transform.localPosition = surface.transform.localPosition;
				instance.gameObject.tag = "Module";
				
				instance.GetComponent<ModuleScript>().SetFieldMode(true);
			
				instance.GetComponent<BoxCollider>().enabled = true;
				instance.GetComponent<Level02DragDrop>().restriction = Restriction.None;
				
				// Refunds match start entries by name, so the copy keeps the source name.
				instance.name = this.name;
				instance.GetComponent<UIDragDropItem>().cloneOnDrag = false;
				
				// ModuleEmpty is the empty slot; any other Module surface is an already placed
				// module being overwritten, so its type gets one copy back.
				if(surface.name != "ModuleEmpty") {
					NGUITools.Destroy(surface);
				
					instance.GetComponent<UISprite>().depth = 4;
					
					GameObject[] onStartArray = GameObject.FindGameObjectsWithTag("ModuleOnStart");
					foreach(GameObject obj in onStartArray)
					{
						if(obj.name == surface.name)
						{
							// Every start object whose name equals the surface's name gets +1, so
							// duplicate names would each be incremented.
							obj.GetComponent<ModuleScript>().SetCopiesOnField(obj.GetComponent<ModuleScript>().GetCopiesOnField() + 1);
						}
					}
				} else {
					instance.GetComponent<UISprite>().depth = 4;
				}
				base.OnDragDropRelease(surface);
			
			} else {
				// The surface is not a module slot, so the drop is cancelled and this item's copy
				// returns to its start counter.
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
		
		// This is reached on every path, so the dragged object is removed after each release and
		// only the new instance stays on the field.
		NGUITools.Destroy(this.gameObject);
    }
}
