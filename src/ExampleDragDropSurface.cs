using UnityEngine;

/// <summary>
/// Example drag-n-drop surface.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Surface (Example)")]
public class ExampleDragDropSurface : MonoBehaviour
{
	/// <summary>
	/// Whether we will rotate the placed item to match the surface with which it was dropped into.
	/// </summary>

	public bool rotatePlacedObject = false;
}
