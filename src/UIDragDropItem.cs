// The game's own version of NGUI's UIDragDropItem: the base of the draggable modules.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction { None, Horizontal, Vertical, PressAndHold }

	public Restriction restriction = Restriction.None;
	public bool cloneOnDrag = false;
	public bool teleportClone = false;
	public bool firstTimeCloned = false;

	protected GameObject sH;
	Transform mParent;
	bool mDragging;
	bool mIsClone;

	void Awake ()
	{
		sH = GameObject.Find ("SceneHandler");
	}

	/// <summary>
	/// A bar module drags a copy of itself while it has copies left, and nothing when it has none.
	/// </summary>
	void OnDragStart ()
	{
		if (!enabled || mDragging) return;
		if (!cloneOnDrag)
		{
			StartDragging ();
			return;
		}
		ModuleScript ms = GetComponent<ModuleScript> ();
		if (ms != null && ms.GetCopiesOnField () <= 0)
		{
			UICamera.draggedObject = null;
			return;
		}
		GameObject copy = NGUITools.AddChild (transform.parent.gameObject, gameObject);
		copy.name = name;
		copy.transform.localPosition = transform.localPosition;
		UIDragDropItem item = copy.GetComponent<UIDragDropItem> ();
		item.cloneOnDrag = false;
		item.mIsClone = true;
		if (ms != null) ms.SetCopiesOnField (ms.GetCopiesOnField () - 1);
		UICamera.draggedObject = copy;
		item.StartDragging ();
	}

	void StartDragging ()
	{
		if (sH == null) sH = GameObject.Find ("SceneHandler");
		mDragging = true;
		mParent = transform.parent;
		if (GetComponent<Collider> () != null) GetComponent<Collider> ().enabled = false;

		ModuleScript ms = GetComponent<ModuleScript> ();
		if (name.StartsWith ("ModuleTeleportIn") && ms != null &&
		    (ms.GetTeleportDestination () == null || (teleportClone && firstTimeCloned)))
		{
			// A teleport-in without a partner lays a new teleport-out where the drag began.
			DragDropModule ddm = GetComponent<DragDropModule> ();
			if (ddm == null || ddm.prefab == null) return;
			sH.GetComponent<SceneHandlerScript> ().SetCurrentTeleportStart (gameObject);
			GameObject tOut = NGUITools.AddChild (GameObject.Find ("ModulesOnField"), ddm.prefab);
			tOut.name = ddm.prefab.name;
			tOut.transform.position = transform.position;
			ms.SetTeleportDestination (tOut);
			tOut.GetComponent<ModuleScript> ().SetTeleportStart (gameObject);
			firstTimeCloned = false;
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (!mDragging) return;
		transform.localPosition += new Vector3 (delta.x, delta.y, 0f);
	}

	void OnDragEnd ()
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease (UICamera.hoveredObject);
	}

	/// <summary>
	/// A copy made for the drag goes; an item dragged itself returns to its parent.
	/// </summary>
	protected virtual void OnDragDropRelease (GameObject surface)
	{
		if (mIsClone)
		{
			NGUITools.Destroy (gameObject);
			return;
		}
		if (mParent != null && transform.parent != mParent) transform.parent = mParent;
		if (GetComponent<Collider> () != null) GetComponent<Collider> ().enabled = true;
	}
}
