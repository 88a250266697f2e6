/*
 * Sizes the view to the screen shape when enabled. It reads Camera.main's aspect ratio and picks
 * one of five bands. The chosen scale becomes this object's camera orthographic size and the
 * drag-drop root's uniform scale, and the matching panel is switched on. Other panels are not
 * switched off here, so a second enable with a different aspect could leave two panels active. The
 * band name and scale are then written to the debug label.
 */
using UnityEngine;

public class AspectRatioScript : MonoBehaviour
{	
	public GameObject dragDropRoot;
	public UILabel showSize;
	
	//different panels
	public GameObject sixteenToNinePanel;
	public GameObject sixteenToTenPanel;
	public GameObject fourToThreePanel;
	public GameObject fiveToThreePanel;
	public GameObject threeToTwoPanel;
	
	/// <summary>
	/// One value drives both the camera's orthographic size and the root's scale, so the two stay
	/// in step.
	/// </summary>
	private float scaleSize = 1f;
		
	private string ratio = "not supported?!";

	void OnEnable () {
		
		// Bands are checked from widest down, so each test only needs a lower bound. For example,
		// 1920x1080 gives 1.78 and lands here with scale 0.93, while 1280x800 gives 1.6 and falls
		// to the 16:10 band.
		if(Camera.main.aspect >= 1.7f)
		{
			print("16:9");
			ratio = "16:9";
			scaleSize = 0.93f;
			sixteenToNinePanel.SetActive(true);
			camera.orthographicSize = scaleSize;
			dragDropRoot.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
		}
		else if(Camera.main.aspect >= 1.65f)
		{
			print("5:3");
			ratio = "5:3";
			scaleSize = 0.98f;
			fiveToThreePanel.SetActive(true);
			camera.orthographicSize = scaleSize;
			dragDropRoot.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
		}
		else if(Camera.main.aspect >= 1.55f)
		{
			print("16:10");
			ratio = "16:10";
			scaleSize = 1.03f;
			sixteenToTenPanel.SetActive(true);
			camera.orthographicSize = scaleSize;
			dragDropRoot.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
		}
		else if(Camera.main.aspect >= 1.45f)
		{
			print("3:2");
			ratio = "3:2";
			scaleSize = 1.09f;
			threeToTwoPanel.SetActive(true);
			camera.orthographicSize = scaleSize;
			dragDropRoot.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
		}
		else
		{
			// Any aspect below 1.45 lands here, for example 1024x768 at 1.33, and gets the largest
			// scale, 1.22.
			print("4:3");
			ratio = "4:3";
			scaleSize = 1.22f;
			fourToThreePanel.SetActive(true);
			camera.orthographicSize = scaleSize;
			dragDropRoot.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
		}
		
		// The text shows the band name and the scale actually applied.
		showSize.text = "Ratio = " + ratio + "// cameraScale = " + scaleSize;	
	}
}
