using UnityEngine;

/// <summary>
/// Rotate the camera so that it always points to the target transform.
/// </summary>

[AddComponentMenu("NGUI/Examples/Look At Target")]
public class LookAtTarget : MonoBehaviour
{
	public int level = 0;
	public Transform target;
	public float speed = 8f;

	Transform mTrans;

	void Start () { mTrans = transform; }

	void LateUpdate ()
	{
		if (target != null)
		{
			Vector3 forward = target.position - mTrans.position;
			float mag = forward.magnitude;

			// Skips the turn when the target is almost on top of the camera, since a near-zero
			// direction has no usable rotation.
			if (mag > 0.001f)
			{
				Quaternion rot = Quaternion.LookRotation(forward);
				// Clamping caps the step at a full turn: speed 8 at 0.2 s per frame gives 1.6,
				// which snaps straight to the target.
				mTrans.rotation = Quaternion.Slerp(mTrans.rotation, rot, Mathf.Clamp01(speed * Time.deltaTime));
			}
		}
	}
}
