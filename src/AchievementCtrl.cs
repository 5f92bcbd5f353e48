/*
 * Keeps the achievement level in PlayerPrefs, reading 1 while unsaved.
 */
using UnityEngine;

public class AchievementCtrl : MonoBehaviour
{
	public static int AchieveLv
	{
		get { return PlayerPrefs.GetInt("AchieveLv", 1); }
		set { PlayerPrefs.SetInt("AchieveLv", value); }
	}
}
