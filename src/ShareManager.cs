using UnityEngine;

public class ShareManager : MonoBehaviour
{
	public static ShareManager instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// A capture of the screen as it is when read.
	/// </summary>
	public Texture2D screenShot
	{
		get { return ScreenCapture.CaptureScreenshotAsTexture(); }
	}
}
