/*
 * Runs the end-of-round screen: it shows the record panel and three reward offers (free gold for a
 * rewarded ad, a timed free gift, and a new-ball offer), and it has the Home, Restart and Share
 * actions. Each time the screen is enabled, OnEnable counts the game, fades the game scene out,
 * hides both backboards and recomputes the offers. CheckGift and ReduceCD share LeftCD, the gift
 * countdown in seconds, which is computed from the PlayerPrefs keys GiftNum and GiftTime. FreeGift
 * writes those keys, and FreeGold and FreeGift both hand the rolled amount to RewardCtrl before
 * they open the Reward scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.IO;
using System;
using Umeng;
using BelviNia;

public class FinishCtrl : SceneCtrl {

	
	
	public Text  T_BuyBall,T_FreeGift;
	public ParticleSystem SceneEF;

	public static FinishCtrl instance;

    /// <summary>
    /// Filled once in Awake, so the countdown and offer labels can reuse the translated texts
    /// without translating again on every tick.
    /// </summary>
    private string[] LanguageContent = new string[3];
    
    void Awake()
    {
        instance = this;

        LanguageContent[0] = LanguageManager.Translate("免费礼品");
        LanguageContent[1] = LanguageManager.Translate("赢得一只新球");
        LanguageContent[2] = LanguageManager.Translate("还剩{0}金币");

        if (GameManager.instance.IsQuan)
        {
			// Vector3.one plus (130,0,0) places each button at local (131,1,1), an absolute
			// position rather than a shift from where it was.
			Btn_FreeGold.GetComponent<RectTransform>().localPosition = Vector3.one + new Vector3(130,0,0);
			Btn_BuyBall.GetComponent<RectTransform>().localPosition = Vector3.one + new Vector3(130,0,0);
			Btn_Gift.GetComponent<RectTransform>().localPosition = Vector3.one + new Vector3(130,0,0);
        }

        // Rating hides the prompt and stores "isgame" as "false". The SDK's rate wait is started
        // only while RateState is 0.
        rateBtn.onClick.AddListener(() => {
            TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.xiaomi);
            rateGo.SetActive(false);
            PlayerPrefs.SetString("isgame", "false");
            if (PlayerPrefs.GetInt("RateState") == 0)
            {
                TJSDKBase.Instance.WaitRateStart();
            }
        });

        rateCloseBtn.onClick.AddListener(() => {
            rateGo.SetActive(false);
        });
    }

    void OnEnable()
    {
		DataCtrl.AddData ("TotalGame");

		ShowAdv();

		// The game scene's canvas group fades to 0 over 0.5 s, and Restart fades it back to 1.
		GameManager.instance.Scenes [(int)GameManager.SceneName.Game].CG.DOFade (0, .5f);

		// Setting 0 hides both backboards. StartGame and Resurrection pick a random side only when
		// the direction is 0, so the next round starts on a fresh random side.
		GameCtrl.instance.CurrentDirection = 0;
		CheckGift ();
		CheckBuyBall ();
        

        if (GameManager.IsGame() && TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open)
        {

            rateGo.SetActive(true);
        }

        // The free-gold offer is re-armed on every showing after FreeGold disabled it, then
        // switched off again just below for no-ads players.
        bo_freegold = true;
		Btn_FreeGold.color = Color.white;
		Obj_FreeGold.SetActive (true);

        if (!GameManager.IsNoAD() && TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open && TJSDKBase.Instance.IsInsertReady())
        {
            TJSDKBase.Instance.ShowInsert();
        }

        if (GameManager.IsNoAD())
        {
            bo_freegold = false;
            Obj_FreeGold.SetActive(bo_freegold);
        }

        ObjRecord.SetActive (false);
		ObjNewRecord.SetActive (false);

		// StartRecord is the record captured in StartGame before the round began, so this compares
		// against the previous best. A tie shows the plain record panel.
		if (GameCtrl.StartRecord < GameManager.CurrentScore)
		{
			SceneEF.Play ();
			ObjNewRecord.SetActive (true);
		}
		else
			ObjRecord.SetActive (true);

		//所有的mode的结束
		if (GameManager.Mode ==0) {
			TJSDKBase.Instance.AnalyzeEventEnd("mode_Arcade");
		} else {
			TJSDKBase.Instance.AnalyzeEventEnd("mode_Time");
		}
		
    }


    public GameObject rateGo;
    public Button rateBtn;
    public Button rateCloseBtn;

    void OnDisable()
    {
		// Stops the countdown that CheckGift started, so it doesn't tick while hidden. The next
		// showing recomputes LeftCD from the saved time.
		CancelInvoke ("ReduceCD");

    }

	int LeftCD;

	/// <summary>
	/// Called once per second. When LeftCD reaches 0 it stops itself and shows the ready label.
	/// </summary>
	void ReduceCD()
	{
		LeftCD--;

		T_FreeGift.text = (LeftCD/3600).ToString("00")+":"+(LeftCD%3600/60).ToString("00")+":"+(LeftCD%60).ToString("00");

		if (LeftCD == 0)
		{
			CancelInvoke ("ReduceCD");
			T_FreeGift.text = LanguageContent[0];
		}
	}

	/// <summary>
	/// The cooldown grows with the number of gifts claimed: 0 s for the first, then 300, 900, 1800,
	/// 3600, 7200, 14400, 28800, and 43200 s from the eighth claim on.
	/// </summary>
	int GiftCD{
		get{

			switch(PlayerPrefs.GetInt("GiftNum",0))
			{
			case 0:return 0;
			case 1:return 300;
			case 2:return 900;
			case 3:return 1800;
			case 4:return 3600;
			case 5:return 7200;
			case 6:return 14400;
			case 7:return 28800;
			default:return 43200;
			}
		}
	}

	void CheckGift()
	{
		// Remaining = GiftTime + cooldown − now, in seconds. Example: GiftNum 2 gives 900 s; with
		// the gift claimed 600 s ago, LeftCD is 300 and the label shows "00:05:00".
		LeftCD = GiftCD - MyFunction.ConvertDateTimeInt(DateTime.Now) + PlayerPrefs.GetInt("GiftTime");

		if (LeftCD <= 0)
		{
			T_FreeGift.text = LanguageContent[0];
			Btn_Gift.color = Color.white;
		}
		else
		{
			// Shown as hours:minutes:seconds; for example, 3725 gives "01:02:05".
			T_FreeGift.text = (LeftCD/3600).ToString("00")+":"+(LeftCD%3600/60).ToString("00")+":"+(LeftCD%60).ToString("00");
			// The first tick comes after 1 s and then every second, until ReduceCD or OnDisable
			// cancels it.
			InvokeRepeating ("ReduceCD", 1, 1);
			Btn_Gift.color = new Color32 (100, 100, 100, 255);
		}
	}

    /// <summary>
    /// 还有未获得的球时，显示赢得一只新球
    /// </summary>
	public void CheckBuyBall()
	{
		Obj_BuyBall.SetActive (false);

		// Checks the keys Ball1 to Ball21. The first missing key breaks out and shows the offer;
		// only when all 21 exist does it return with the offer hidden.
		for (int i =1;i <22;i++)
		{
			if (!PlayerPrefs.HasKey ("Ball" + i))
				break;
			else if (i == 21 && PlayerPrefs.HasKey ("Ball" + i))
				return;
		}

		T_BuyBall.text = LanguageContent[1];
		Btn_BuyBall.color = Color.white;
		Obj_BuyBall.SetActive (true);

	}


	int GameNum;
	void ShowAdv()
	{
		if (PlayerPrefs.HasKey ("Gift2"))
			return;

		GameNum++;
		if (GameNum >= 5)
		{
		}
	}

	public void Home()
	{
		AudioManager.Play (14);
		GameManager.instance.ChangeTo (GameManager.SceneName.Home);

		TJSDKBase.Instance.AnalyzeEvent ("Main_interface", null);

        // Leaving for Home closes the banner and hides the ad object; Restart is where the banner
        // is shown again.
        TJSDKBase.Instance.CloseBanner();
        GameManager.instance.adObj.SetActive(false);
    }

    public void Restart()
    {
		TJSDKBase.Instance.AnalyzeEvent ("Replay",null);

        // Closes this screen first, fades the game back in, then StartGame resets the round state.
        GameManager.instance.CloseScene (GameManager.SceneName.Finish);
		GameManager.instance.Scenes [(int)GameManager.SceneName.Game].CG.DOFade (1, .2f);
		GameCtrl.instance.StartGame ();

        // No-ads players never get the banner.
        if (GameManager.IsNoAD())
        {
            return;
        }

        if (TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open)
        {
            TJSDKBase.Instance.ShowBanner((bool b) => { });
        }
    }

    public void Share()
    {
        // The shared screenshot is encoded to JPG and written over the same file name each time.
        // Only its path goes to the share call.
        byte[] bytes = ShareManager.instance.screenShot.EncodeToJPG();

        string filePath = Application.persistentDataPath;
        string fileName = filePath + "/shareimg.jpg";


        File.WriteAllBytes(fileName, bytes);

        string ShareContent = "疯狂投篮，全新的玩法，超好玩，简直有毒啊!" ;
        string url = "http://store.example/details?id=com.example.basketball&ref=search";


        TJSDKBase.Instance.Share("疯狂投篮", ShareContent, fileName, url, (bool b) => { }, null);
    }


    /// <summary>
    /// 免费获得金币
    /// </summary>
	bool bo_freegold;
	public Image Btn_FreeGold, Btn_BuyBall, Btn_Gift;
	public GameObject 
		Obj_FreeGold,Obj_BuyBall, 
		ObjRecord, ObjNewRecord;

	public void FreeGold()
	{
		// Works once per showing, because OnEnable re-arms it, and never for no-ads players.
		if (!bo_freegold || GameManager.IsNoAD())
			return;
        
		AudioManager.Play (14);
		TJSDKBase.Instance.AnalyzeEvent ("over_ads", null);
		TJSDKBase.Instance.AnalyzeEvent ("Free_gold_coin", null);


        if (TJSDKBase.Instance.IsIncentReady())
        {
            // On success the player gets 20–39 gold (the integer Range excludes 40), the Reward
            // scene opens with doubling off, and the button greys out. On failure a no-ad notice
            // runs as a coroutine.
            TJSDKBase.Instance.ShowIncent((bool success) =>
            {
                if (success)
                {
                    TJSDKBase.Instance.AnalyzeEvent("jl", null);

                    RewardCtrl.bo_double = false;

                    RewardCtrl.RewardNum = UnityEngine.Random.Range(20, 40);
                    GameManager.Gold += RewardCtrl.RewardNum;
                    GameManager.instance.OpenScene(GameManager.SceneName.Reward);

                    Btn_FreeGold.color = new Color32(100, 100, 100, 255);
                    bo_freegold = false;
                    // The gold total just changed, so the new-ball offer is re-evaluated.
                    CheckBuyBall();

                }
                else
                {
                    StartCoroutine(GameManager.instance.
                       ShowNoAd());
                }


            }, null);

        }
        else
        {
            // If no rewarded ad is ready, the player sees the same notice as a failed ad.
            StartCoroutine(GameManager.instance.
                      ShowNoAd());
        }


    }

    public void FreeGift()
	{
		// ReduceCD keeps LeftCD current, so any press while the countdown runs is ignored.
		if (LeftCD > 0)
			return;

        TJSDKBase.Instance.AnalyzeEvent ("over_free", null);
		TJSDKBase.Instance.AnalyzeEvent ("Free_gift", null);

        AudioManager.Play (14);
		// A claim on a day-of-month that differs from the stored GiftDay gets 120–129 gold; later
		// claims that same day get 60–79.
		if (DateTime.Now.Day != PlayerPrefs.GetInt ("GiftDay", 0))
		{
			PlayerPrefs.SetInt ("GiftDay", DateTime.Now.Day);
			RewardCtrl.RewardNum = UnityEngine.Random.Range(120, 130);
		}
		else
			RewardCtrl.RewardNum = UnityEngine.Random.Range(60, 80);
		
		RewardCtrl.bo_double = true;

		GameManager.Gold += RewardCtrl.RewardNum;

		// Raising GiftNum lengthens the next cooldown through GiftCD, and GiftTime marks when it
		// starts. CheckGift then computes the full new cooldown and starts the ticking.
		PlayerPrefs.SetInt ("GiftNum", PlayerPrefs.GetInt ("GiftNum", 0) + 1);
		PlayerPrefs.SetInt ("GiftTime", MyFunction.ConvertDateTimeInt (DateTime.Now));

		GameManager.instance.OpenScene (GameManager.SceneName.Reward);

		CheckGift ();
		CheckBuyBall ();
    }

    /// <summary>
    /// 有未获得的球就可以获得
    /// </summary>
    public void BuyBall()
	{
		AudioManager.Play (14);
		// Opens the ball-purchase scene; this screen stays underneath.
		GameManager.instance.OpenScene (GameManager.SceneName.BuyBall);

		TJSDKBase.Instance.AnalyzeEvent ("Win_a_ball", null);
	}




}
