using UnityEngine;

public class DataCtrl : MonoBehaviour
{
	/// <summary>
	/// Counts one more of key in the saved data.
	/// </summary>
	public static void AddData(string key)
	{
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
	}
}
