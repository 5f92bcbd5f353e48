using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
	/// <summary>
	/// Screen width on the 720x1280 canvas scaled to the screen height: 720 on a 9:16 screen.
	/// </summary>
	public static float ScreenWidth
	{
		get { return 1280f * Screen.width / Screen.height; }
	}
}
