using UnityEngine;

/// <summary>
/// Attaching this script to an object and setting a level name field will cause that level to load when the object is clicked on.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;

	/// <summary>
	/// A null or empty level name makes the click do nothing.
	/// </summary>
	void OnClick () { if (!string.IsNullOrEmpty(levelName)) Application.LoadLevel(levelName); }
}
