using UnityEngine;

public class HomeCtrl : SceneCtrl
{

	void OnEnable()
	{
		CheckScene();
	}

	/// <summary>
	/// Background i unlocks once i*5 balls are owned, as the chooser's tip says.
	/// </summary>
	public static void CheckScene()
	{
		int num = 0;
		for (int i = 0; i < GameDataManager.BallName.Length; i++)
		{
			if (PlayerPrefs.HasKey("Ball" + i))
				num++;
		}

		for (int i = 0; i < GameDataManager.SceneName.Length; i++)
		{
			if (num >= i * 5)
				PlayerPrefs.SetInt("Scene" + i, 0);
		}
	}

	public void Play(int mode)
	{
		GameManager.Mode = mode;
		GameCtrl.bo_match = false;
		GameManager.instance.ChangeTo(GameManager.SceneName.Game);
	}

	public void Match()
	{
		AudioManager.Play(14, false);
		GameManager.instance.ChangeTo(GameManager.SceneName.Match);
	}

	public void Shop()
	{
		AudioManager.Play(14, false);
		ShopCtrl.TargetToggle = 0;
		GameManager.instance.ChangeTo(GameManager.SceneName.Shop);
	}

	/// <summary>
	/// Opens a screen over Home: 11 background chooser, 12 tutorial, 13 GM panel.
	/// </summary>
	public void Open(int screen)
	{
		AudioManager.Play(14, false);
		GameManager.instance.OpenScene((GameManager.SceneName)screen);
	}
}
