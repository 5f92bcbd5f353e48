/*
 * Switches the game's screens and keeps gold, best score, ad count, chosen ball and background in
 * PlayerPrefs, reached mostly through the static instance set in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the screens and the saved player state. Screens are indexed by SceneName; the background
/// chooser (11), the tutorial (12) and the GM panel (13) follow them in Scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public enum SceneName { Home = 0, Game = 1, Finish, Resurrection, Reward, Reward2, BuyBall, Pause, Shop, Match, MatchFinish }

	public enum BallSkill { None, AddTime, DoubleScore, TripleScore, Resurrection, Heavy, Smaller, DoubleGold, TripleGold }

	public SceneCtrl[] Scenes;
	public GameObject adObj, NoAdTip;
	public Image BG;
	public Sprite[] BallSp, BGsp;
	public bool IsQuan;

	public static SceneName CurrentScene;
	public static int CurrentScore, Rate, RewardGold, Mode;

	public static BallSkill CurrentSkill
	{
		// Reads the skill of the saved ball, so instance must already be set by Awake.
		get { return GameDataManager.Skill(instance.CurrentBallID); }
	}

	public static int Gold
	{
		get { return PlayerPrefs.GetInt("Gold"); }
		set { PlayerPrefs.SetInt("Gold", value); }
	}

	public static int Record
	{
		get { return PlayerPrefs.GetInt("Record"); }
		set { PlayerPrefs.SetInt("Record", value); }
	}

	public static int ADTimes
	{
		get { return PlayerPrefs.GetInt("ADTimes"); }
		set { PlayerPrefs.SetInt("ADTimes", value); }
	}

	public int CurrentBallID
	{
		get { return PlayerPrefs.GetInt("CurrentBall"); }
		set { PlayerPrefs.SetInt("CurrentBall", value); }
	}

	public int CurrentSceneID
	{
		get { return PlayerPrefs.GetInt("CurrentScene"); }
		set
		{
			PlayerPrefs.SetInt("CurrentScene", value);
			// The value must index BGsp; setting it also swaps the shown background at once.
			BG.sprite = BGsp[value];
		}
	}

	void Awake()
	{
		instance = this;
		PlayerPrefs.SetInt("Ball0", 0);
		// True on screens taller than 1.9:1; for example 1080x2340 gives 2.17, while 1080x1920
		// gives 1.78.
		IsQuan = 1.0f * Screen.height / Screen.width > 1.9f;
	}

	void Start()
	{
		// Runs in Start, after every Awake, then shows the saved background and opens Home.
		TJSDK.Instance.Setup();
		BG.sprite = BGsp[CurrentSceneID];
		ChangeTo(SceneName.Home);
	}

	public void OpenScene(SceneName _name)
	{
		CurrentScene = _name;
		Scenes[(int)_name].OpenScene();
	}

	public void CloseScene(SceneName _name)
	{
		Scenes[(int)_name].CloseScene();
	}

	public void ChangeTo(SceneName _name)
	{
		// Closes each screen whose own active flag is on, then opens the target, which records it
		// as CurrentScene.
		foreach (SceneCtrl sc in Scenes)
		{
			if (sc.gameObject.activeSelf)
				sc.CloseScene();
		}
		OpenScene(_name);
	}

	public static bool IsNoAD()
	{
		// Only the key's presence matters; RemoveAD stores 0 just to create it.
		return PlayerPrefs.HasKey("NoAD");
	}

	public static void RemoveAD()
	{
		PlayerPrefs.SetInt("NoAD", 0);
	}

	/// <summary>
	/// False once the player went to rate the game (FinishCtrl saves "isgame" = "false").
	/// </summary>
	public static bool IsGame()
	{
		// An unsaved key reads as an empty string, so IsGame is then true.
		return PlayerPrefs.GetString("isgame") != "false";
	}

	public static void TriggerGameStart()
	{
		instance.CloseTJ();
	}

	public static void TriggerGameOver()
	{
		// Record only rises; for example a score of 12 over a record of 10 saves 12.
		if (CurrentScore > Record)
			Record = CurrentScore;
	}

	public IEnumerator ShowNoAd()
	{
		NoAdTip.SetActive(true);
		// A realtime wait, so the tip still hides while timeScale is 0.
		yield return new WaitForSecondsRealtime(2);
		NoAdTip.SetActive(false);
	}

	public void ShowTJAP()
	{
		adObj.SetActive(true);
	}

	public void CloseTJ()
	{
		adObj.SetActive(false);
	}
}
