using UnityEngine;

/// <summary>
/// Example drag & drop item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class ExampleDragDropItem : UIDragDropItem
{
	/// <summary>
	/// Instantiate the object and drop it onto the surface.
	/// </summary>

	public GameObject prefab;

	protected override void OnDragDropRelease (GameObject surface)
	{
		if (surface != null)
		{
			// Only surfaces that carry an ExampleDragDropSurface accept the item; anything else
			// falls through to the base handler.
			ExampleDragDropSurface dds = surface.GetComponent<ExampleDragDropSurface>();

			if (dds != null)
			{
				// Instantiate the dragged object and make it a child of the surface object
				GameObject go = NGUITools.AddChild(dds.gameObject, prefab);

				// Get this object's transform
				Transform t = go.transform;

				// Set the instantiated object's world position and rotation to be the same as the mouse (touch) position and rotation
				t.position = UICamera.lastHit.point;

				if (dds.rotatePlacedObject)
				{
					// Rotate it to be perpendicular to the dragged surface, taking parenting into consideration
					t.rotation = Quaternion.LookRotation(UICamera.lastHit.normal) * Quaternion.Euler(90f, 0f, 0f);
				}
				
				// Destroy the temporary object used for dragging
				NGUITools.Destroy(gameObject);
				// Returns early because this object has just been destroyed, so the base
				// notification must not run.
				return;
			}
		}

		// If we're still around, invoke the base notification
		base.OnDragDropRelease(surface);
	}
}
