/*
 * Downloads an image from url when the object starts and shows it pixel-perfect on the attached
 * UITexture.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UITexture))]
public class DownloadTexture : MonoBehaviour
{
	public string url = "http://www.yourwebsite.com/logo.png";
	Texture2D mTex;

	IEnumerator Start ()
	{
		WWW www = new WWW(url);
		yield return www;
		mTex = www.texture;

		if (mTex != null)
		{
			UITexture ut = GetComponent<UITexture>();
			ut.mainTexture = mTex;
			ut.MakePixelPerfect();
		}
		www.Dispose();
	}

	/// <summary>
	/// Releases the downloaded texture together with this component.
	/// </summary>
	void OnDestroy () { if (mTex != null) Destroy(mTex); }
}
