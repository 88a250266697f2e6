// Stand-in for the Unity engine's Transform: local position, rotation and scale under a parent, and the
// world values derived through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		[SerializeField] Vector3 localPositionValue = Vector3.zero;
		[SerializeField] Quaternion localRotationValue = Quaternion.identity;
		[SerializeField] Vector3 localScaleValue = Vector3.one;
		Transform parentValue;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }

		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }

		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		public Vector3 localEulerAngles
		{
			get { return localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Unity's lossyScale takes rotation in the parent chain into account; this stub
			// multiplies the scales axis by axis and ignores rotation.
			get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
		}

		public Vector3 position
		{
			get
			{
				if (parentValue == null) return localPositionValue;
				return parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPositionValue);
			}
			set
			{
				if (parentValue == null)
				{
					localPositionValue = value;
					return;
				}
				Vector3 p = Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position);
				Vector3 s = parentValue.lossyScale;
				localPositionValue = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
			}
		}

		// Setting the parent keeps the local values; every caller places the object right after.
		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		/// <summary>
		/// Unity's parent setter keeps the world position by default and recomputes the local
		/// values; this stub leaves the local values as they are, so the world position moves with
		/// the new parent.
		/// </summary>
		internal void SetParent(Transform value)
		{
			if (parentValue == value) return;
			bool was = gameObject.activeInHierarchy && gameObject.inScene;
			if (parentValue != null) parentValue.children.Remove(this);
			else EngineHost.RemoveRoot(gameObject);
			parentValue = value;
			if (value != null) value.children.Add(this);
			else EngineHost.AddRoot(gameObject);
			bool now = gameObject.activeInHierarchy && gameObject.inScene;
			if (EngineHost.loading || was == now) return;
			if (now) EngineHost.Activate(gameObject);
			else EngineHost.Deactivate(gameObject);
		}

		public Transform root
		{
			get { return parentValue == null ? this : parentValue.root; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part && !c.destroyed)
					{
						next = c;
						break;
					}
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}
}
