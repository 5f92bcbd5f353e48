using UnityEngine;

/// <summary>
/// Match screen. A tier has seven levels, one per GameType; clearing the seventh raises AchieveLv.
/// </summary>
public class MatchCtrl : SceneCtrl
{
	public static MatchCtrl instance;

	public enum GameType { 游戏得分, 总投中数, 最高连中, 擦板球, 空心球, 高弧度球, 压哨球 }

	public static GameType GT;

	public static int MatchTarget;

	// Target of each level at tier 1; it grows with the tier.
	static int[] Target = { 10, 5, 3, 2, 2, 2, 1 };

	public int CurrentLv;

	public int CurrentSave
	{
		get { return PlayerPrefs.GetInt("MatchSave"); }
		set { PlayerPrefs.SetInt("MatchSave", value); }
	}

	void Awake()
	{
		instance = this;
		CurrentLv = CurrentSave;
	}

	void OnEnable()
	{
		if (CurrentLv == 7)
		{
			AchievementCtrl.AchieveLv++;
			CurrentLv = CurrentSave = 0;
		}
	}

	public void Play()
	{
		AudioManager.Play(14, false);
		GT = (GameType)CurrentLv;
		MatchTarget = Target[CurrentLv] * AchievementCtrl.AchieveLv;
		GameCtrl.bo_match = true;
		GameManager.Mode = 0;
		GameManager.instance.ChangeTo(GameManager.SceneName.Game);
	}

	public void Home()
	{
		AudioManager.Play(14, false);
		GameManager.instance.ChangeTo(GameManager.SceneName.Home);
	}
}
