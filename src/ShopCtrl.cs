/*
 * Shop panel with four pages switched by Tag; the fourth page lists backgrounds keyed by
 * "Scene"+id. Awake builds one item per ball sprite and one per background sprite, and sets the
 * static instance that the bo_buy lock relies on. Paid purchases (BuyGold, BuyPackage and
 * MatchFinish.Buy) first take the bo_buy lock, then call TJSDKBase.PayAndroid and apply rewards in
 * its callback. The lock is released in that callback, or after one second through RecoverBuy.
 * FreeCoin grants gold for rewarded ads, up to five times as counted in GameManager.ADTimes.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopCtrl : SceneCtrl
{
    /// <summary>
    /// Set in Awake; the bo_buy setter calls Invoke on it, so the lock can only be taken once a
    /// ShopCtrl has woken.
    /// </summary>
    public static ShopCtrl instance;

	public Sprite[] BallBtnSp;
	public UIScrollRect UISR;
	public GameObject[] Page;
	public GameObject[] BtnGift;
    /// <summary>
    /// -1 means no page is requested; any other value indexes UIToggle when the panel is enabled,
    /// and OnDisable sets it back to -1.
    /// </summary>
    public static int TargetToggle =-1;
    public GameObject[] noAdGo;
    public Toggle[] UIToggle;
    public Text SceneTip;

    public Text Gift2Content;

    public Transform PrefShopBall;

    public Transform BallContent;

    public Transform PrefShopScene;

    public Transform SceneContent;

    public GameObject freeGo;

    public Text adCountText;

    /// <summary>
    /// Backing field for bo_buy; true means a purchase may start.
    /// </summary>
    public static bool _bo_buy = true;

    public static System.Action<int> CheckBallSkin;

	void Awake()
	{
        instance = this;

        for (int i = 0; i < GameManager.instance.BallSp.Length; i++)
        {
            Transform item = Instantiate(PrefShopBall, Vector3.zero, Quaternion.identity);
            item.parent = BallContent;
            item.gameObject.SetActive(true);
        }

        for (int i = 0; i < GameManager.instance.BGsp.Length; i++)
        {
            Transform item = Instantiate(PrefShopScene, Vector3.zero, Quaternion.identity);
            item.parent = SceneContent;
            item.gameObject.SetActive(true);
        }
		// In this layout the four toggles are placed at x offsets -230, -75, 75 and 230 from
		// Vector3.one, so the first sits at x = 1 - 230 = -229, and all sit at y 531; the pages
		// shift down by 30.
		if (GameManager.instance.IsQuan)
		{
			// The same index addresses Page, so Page needs at least as many entries as UIToggle.
			for (int i = 0; i < UIToggle.Length; i++)
			{
				int posX = 0;
				switch (i)
				{
				case 0:
					posX = -230;
					break;
				case 1:
					posX = -75;
					break;
				case 2:
					posX = 75;
					break;
				case 3:
					posX = 230;
					break;
				default:
					posX = 0;
					break;

				}
				UIToggle[i].gameObject.GetComponent<RectTransform>().localPosition = new Vector3(Vector3.one.x + posX, Vector3.one.y + 530, Vector3.one.z);

				Page[i].gameObject.GetComponent<RectTransform>().localPosition = new Vector3(Vector3.one.x, Vector3.one.y - 30, Vector3.one.z);
			}

			 freeGo.GetComponent<RectTransform>().localPosition = new Vector3(Vector3.one.x+40, Vector3.one.y - 25, Vector3.one.z);

			// Requires a child named exactly "RewardGold (1)"; Transform.Find returns null
			// otherwise, and reading .gameObject then throws.
			GameObject RewardGold = transform.Find("RewardGold (1)").gameObject;
			RewardGold.GetComponent<RectTransform>().localPosition = new Vector3(Vector3.one.x + 130, Vector3.one.y + 600, Vector3.one.z);
		}

	}

    public int ChooseID
    {
        get {
            return UISR.ChoosePage;
        }
    }

    void OnEnable()
    {
        // Turning a toggle on here lets a caller open the shop on a chosen page.
        if(TargetToggle>=0)
        {
            UIToggle[TargetToggle].isOn = true;
        }
		HomeCtrl.CheckScene ();

		// Exactly three gift buttons are checked, so BtnGift needs at least three entries; a
		// button stays hidden once its "Gift"+i key is saved.
		for (int i = 0; i < 3; i++)
		{
			if (PlayerPrefs.HasKey("Gift" + i))
			{
				BtnGift[i].SetActive(false);
			}
			else
			{
				BtnGift[i].SetActive(true);
			}
		}

		// The package description mentions ad removal only while the ad location is open.
		if (TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open) {
			Gift2Content.text = LanguageManager.Translate( "解锁全部篮球皮肤+2000金币+去除广告");
		} else {
			Gift2Content.text = LanguageManager.Translate( "解锁全部篮球皮肤+2000金币");
		}

        // The free-coin offer shows only when the shop opens straight onto page 0 with fewer than
        // five ad rewards, and the no-ad check below overrides both; e.g. with ADTimes 2 the
        // counter ends in 2/5.
        if(GameManager.ADTimes<5&&TargetToggle==0)
        {
            freeGo.SetActive(true);
            adCountText.text = "观看视频并下载 +20金币" + GameManager.ADTimes + "/5";
        }
        else
        {
            freeGo.SetActive(false);
        }

        if(GameManager.IsNoAD())
        {
            freeGo.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Clearing the request means the next opening keeps the current toggle state unless a
        // caller sets TargetToggle again.
        TargetToggle = -1;
    }

    void Update()
    {
        // Only the background page needs its unlock tip refreshed, and the tip follows the page
        // UISR shows each frame.
        if(Page[3].activeSelf)
        {
            if(PlayerPrefs.HasKey("Scene"+ChooseID))
            {
                SceneTip.text = string.Empty;
            }
            else
            SceneTip.text = string.Format(LanguageManager.Translate("达到{0}等级解锁"), GameDataManager.Title[ChooseID]);
        }
    }

	void ShowPage(int _id)
	{
		foreach (GameObject go in Page)
		{
			go.SetActive(false);
		}

		Page[_id].SetActive(true);
	}

    void CloseNoAd()
    {
        for (var i = 0; i < noAdGo.Length; i++)
        {
            noAdGo[i].SetActive(false);
        }
    }

	public void Tag(int _id)
	{
		// Hidden first on every call, so choosing the page already shown leaves the offer hidden,
		// since the block below runs only on a page change.
		freeGo.SetActive (false);
		switch (_id)
		{
		case 0:
            TJSDKBase.Instance.AnalyzeEvent ("interface_coin", null);
			TJSDKBase.Instance.AnalyzeEvent ("Gold", null);
			break;

		case 1:
			TJSDKBase.Instance.AnalyzeEvent ("interface_basketball", null);
			TJSDKBase.Instance.AnalyzeEvent ("Basketball", null);
			break;

		case 2:
			TJSDKBase.Instance.AnalyzeEvent ("interface_packs", null);
			TJSDKBase.Instance.AnalyzeEvent ("Package", null);
			break;

		case 3:
			TJSDKBase.Instance.AnalyzeEvent ("interface_background", null);
			TJSDKBase.Instance.AnalyzeEvent ("background", null);
			break;

		}

		if (!Page[_id].activeSelf)
		{
		    // Leaving the background page commits the shown background if it is unlocked, the same
		    // rule Home applies; a locked one leaves CurrentSceneID unchanged.
		    if(Page[3].activeSelf)
            {
                if(PlayerPrefs.HasKey("Scene"+ChooseID))
                {
                    GameManager.instance.CurrentSceneID= ChooseID;
                }
            }
			AudioManager.Play(14, false);
			ShowPage(_id);

			if (_id == 0)
			{
				if(GameManager.ADTimes<5)
				{
					freeGo.SetActive(true);
				}
				else
				{
					freeGo.SetActive(false);
				}
			}
			else
			{
				freeGo.SetActive (false);
			}


		
			if (GameManager.IsNoAD())
			{
				freeGo.SetActive(false);
			}
		}

       
	}

    public void Home()
    {
        AudioManager.Play(14, false);

        if (Page[3].activeSelf)
        {
            if (PlayerPrefs.HasKey("Scene" + ChooseID))
            {
                GameManager.instance.CurrentSceneID = ChooseID;
            }
        }
        GameManager.instance.ChangeTo(GameManager.SceneName.Home);
    }

    /// <summary>
    /// Purchase lock shared with MatchFinish. Setting it false schedules RecoverBuy one second
    /// later, and every payment callback sets it true, so a new purchase can start after the
    /// callback or after one second, whichever comes first.
    /// </summary>
    public static bool bo_buy
    {
        get { return _bo_buy; }
        set
        {
            if(value==false)
            {
                instance.Invoke("RecoverBuy",1);
            }
            _bo_buy = value;
        }
    }

    /// <summary>
    /// Releases the lock only if nothing has released it already.
    /// </summary>
    void RecoverBuy()
    {
        if (bo_buy==false)
        {
            bo_buy = true;
        }
    }

    public void BuyGold(int _money)
    {
        AudioManager.Play(14, false);
        if(bo_buy)
        {
            bo_buy = false;

            int _gold = 0;

            // Maps the price to a gold amount: 3 gives 500, 6 gives 1000, 8 gives 1500 and 16
            // gives 3200; any other price leaves _gold at 0 but still starts the payment.
            switch (_money)
            {
                case 3:
                    _gold = 500;
                    TJSDKBase.Instance.AnalyzeEvent("buy_coin1");
                    TJSDKBase.Instance.AnalyzeEvent("3_yuan");
                    break;
                case 6:
                    _gold = 1000;
                    TJSDKBase.Instance.AnalyzeEvent("buy_coin2");
                    TJSDKBase.Instance.AnalyzeEvent("6_yuan");
                    break;
                case 8:
                    _gold = 1500;
                    TJSDKBase.Instance.AnalyzeEvent("buy_coin3");
                    TJSDKBase.Instance.AnalyzeEvent("8_yuan");
                    break;
                case 16:
                    _gold = 3200;
                    TJSDKBase.Instance.AnalyzeEvent("buy_coin4");
                    TJSDKBase.Instance.AnalyzeEvent("16_yuan");
                    break;
            }
               
                    // The callback's flag tells whether the payment succeeded; rewards are applied
                    // only in that case.
                    TJSDKBase.Instance.PayAndroid(_money.ToString (), "金币购买"+_gold, _gold.ToString(), (b) =>
                    {
                        if (b)
                        {
                            GameManager.Gold += _gold;
                            // Reward2 shows this amount when it opens below, and clears it again
                            // when it closes.
                            Reward2Ctrl.GoldNum = _gold;
                            TJSDKBase.Instance.AnalyzeEvent (_money.ToString ());

							switch (_money)
							{
							    case 3:
                                    Umeng.GA.Bonus("金币3元", _gold, 1, Umeng.GA.BonusSource.Source2);
									break;
							    case 6:
                                    Umeng.GA.Bonus("金币6元", _gold, 1, Umeng.GA.BonusSource.Source3);
									break;
							    case 8:
                                    Umeng.GA.Bonus("金币8元", _gold, 1, Umeng.GA.BonusSource.Source4);
									break;
							    case 16:
                                    Umeng.GA.Bonus("金币16元", _gold, 1, Umeng.GA.BonusSource.Source5);
									break;
							}

                            GameManager.instance.OpenScene(GameManager.SceneName.Reward2);
                            // Every gold pack priced above 3 also removes ads.
                            if (_money > 3)
                            {
                                TJSDKBase.Instance.SetAwakeTime(999);
                                TJSDKBase.Instance.RemoveAd();
                                GameManager.RemoveAD();
                                TJSDKBase.Instance.CloseBanner();
                            }
                        }
                        // Released whatever the outcome, so a failed payment does not block later
                        // purchases.
                        bo_buy = true;
                    });
               
        }
    }

    public void BuyPackage(int _id)
    {
        AudioManager.Play(14, false);
        if (bo_buy)
        {
            bo_buy = false;
            int _pay = 0;
            // Package 0 costs 6, package 1 costs 8 and package 2 costs 32; the item id sent with
            // the payment is _id + 1.
            switch (_id)
            {
                case 0:
                    _pay = 6;
                    TJSDKBase.Instance.AnalyzeEvent("buy_pack1");
                    TJSDKBase.Instance.AnalyzeEvent("New_gift_bag");
                    break;
                case 1:
                    _pay = 8;
                    TJSDKBase.Instance.AnalyzeEvent("buy_pack2");
                    TJSDKBase.Instance.AnalyzeEvent("Event_sponsorship");
                    break;
                case 2:
                    _pay = 32;
                    TJSDKBase.Instance.AnalyzeEvent("buy_pack3");
                    TJSDKBase.Instance.AnalyzeEvent("Super_value_bag");
                    break;
            }
                    TJSDKBase.Instance.PayAndroid(_pay.ToString(),"礼包购买"+_id,(_id+1).ToString(), (b) =>
                    {
                        if (b)
                        {

                            switch (_id)
                            {
                                case 0:
                                    // Unlocks ball 38 and grants 300 gold, and the Reward2 panel
                                    // shows both.
                                    PlayerPrefs.SetInt("Ball"+38,0);
                                    GameManager.Gold += 300;
                                    Reward2Ctrl.BallID = 38;
                                    Reward2Ctrl.GoldNum = 300;
                                    TJSDKBase.Instance.AnalyzeEvent("XR");
                                    Umeng.GA.Bonus("新人礼包", 300, 1, Umeng.GA.BonusSource.Source6);
                                    GameManager.instance.OpenScene(GameManager.SceneName.Reward2);
                                    break;
                                case 1:
                                    // Package 1 grants nothing here beyond its saved flag and its
                                    // event.
                                    PlayerPrefs.SetInt("Gift1", 0);
                                    TJSDKBase.Instance.AnalyzeEvent ("SS");

                                    break;
                                case 2:
                                    TJSDKBase.Instance.RemoveAd();
                                    // Unlocks ball ids 0 through 38, 39 keys in all.
                                    for (int i = 0; i < 39; i++)
                                    {
                                        PlayerPrefs.SetInt("Ball" + i, 0);
                                    }

                                    GameManager.Gold += 2000;
                                    Reward2Ctrl.GoldNum = 2000;
                                    GameManager.instance.OpenScene(GameManager.SceneName.Reward2);
                                    TJSDKBase.Instance.AnalyzeEvent("CZ");
                                    Umeng.GA.Bonus("超值大礼包", 2000, 1, Umeng.GA.BonusSource.Source7);
                                    // Also marks gift 0 as owned, so buying package 2 retires
                                    // package 0's button as well.
                                    PlayerPrefs.SetInt("Gift0", 0);
                                    BtnGift[0].SetActive(false);
                                    TJSDKBase.Instance.SetAwakeTime(999);

                                    GameManager.RemoveAD();
                                    TJSDKBase.Instance.CloseBanner();
                                    break;
                            }
                            // Marks this package as bought so OnEnable keeps its button hidden
                            // from now on.
                            PlayerPrefs.SetInt("Gift" + _id, 0);
                            BtnGift[_id].SetActive(false);
                            
                        }
                        bo_buy = true;
                    });
        }
    }

    public void FreeCoin()
    {
        // Capped at five rewards; once the cap is reached the method returns without showing an
        // ad.
        if (GameManager.ADTimes >= 5)
        {
            return;
        }
        if (TJSDKBase.Instance.IsIncentReady())
        {
            TJSDKBase.Instance.ShowIncent(b =>
            {
                if (b)
                {

                    TJSDKBase.Instance.AnalyzeEvent("jl");
                    GameManager.ADTimes++;
                    PlayerPrefs.SetInt("ADTimes", GameManager.ADTimes);
                    GameManager.Gold += 20;
                    adCountText.text = "观看视频并下载 +20金币" + GameManager.ADTimes + "/5";
                    // After the fifth reward the offer disappears at once rather than on the next
                    // opening.
                    if(GameManager.ADTimes>=5)
                    {
                        freeGo.SetActive(false);
                    }
                }
                else
                {
                    StartCoroutine(GameManager.instance.ShowNoAd());
                }
            });
        }
        else
        {
            StartCoroutine(GameManager.instance.ShowNoAd());
        }

    }
}
