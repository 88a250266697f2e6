/*
 * Tilts the object from its starting local rotation toward the mouse, easing a little each frame;
 * degrees gives the largest tilt per axis.
 */
using UnityEngine;

/// <summary>
/// Rotate the camera back and forth based on the mouse's relative position.
/// </summary>

[AddComponentMenu("NGUI/Examples/Pan With Mouse")]
public class PanWithMouse : MonoBehaviour
{
	public Vector2 degrees = new Vector2(5f, 3f);
	public float range = 1f;
	Transform mTrans;
	Quaternion mStart;
	Vector2 mRot = Vector2.zero;

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}

	void Update ()
	{
		float delta = RealTime.deltaTime;
		Vector3 mp = Input.mousePosition;
		float halfWidth = Screen.width * 0.5f;
		float halfHeight = Screen.height * 0.5f;

		if (range < 0.1f) range = 0.1f;
		// Offset from screen centre, divided by range and clamped to -1..1: on a 1000-pixel-wide
		// screen with range 1, x=750 gives 0.5, or 2.5 of 5 yaw degrees.
		float mx = Mathf.Clamp((mp.x - halfWidth) / halfWidth / range, -1f, 1f);
		float my = Mathf.Clamp((mp.y - halfHeight) / halfHeight / range, -1f, 1f);

		mRot = Vector2.Lerp(mRot, new Vector2(mx, my), delta * 5f);

		// Apply the rotation
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
	}
}
