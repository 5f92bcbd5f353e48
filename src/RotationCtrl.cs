using UnityEngine;

public class RotationCtrl : MonoBehaviour
{
	/// <summary>
	/// True while the countdown runs; GameCtrl.bo_readtime sets it.
	/// </summary>
	public static bool bo_rotation;
}
