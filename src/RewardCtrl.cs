/*
 * Gold reward popup: callers set the static RewardNum and bo_double before opening it. OnEnable
 * shows the amount and, when allowed, a button that doubles it after the player watches a rewarded
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCtrl : SceneCtrl {

    public static int RewardNum;

    public static bool bo_double;

    public Text ShowNum;

    public GameObject Btn_Double;

    public GameObject RewardObj;

    void OnEnable()
    {
        AudioManager.Play(17, false);
        ShowNum.text = RewardNum.ToString();
		// The double button needs the caller's bo_double flag, an open ad location and ads not
		// removed.
		if (bo_double && TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open && !GameManager.IsNoAD ()) {
			Btn_Double.SetActive (true);
		} else {
			Btn_Double.SetActive (false);
		}
    }

    public void Close()
    {
        AudioManager.Play(14, false);
        GameManager.instance.CloseScene(GameManager.SceneName.Reward);
    }

    public void Double()
    {
		TJSDKBase.Instance.AnalyzeEvent ("over_doublefree", null);
		if (GameManager.IsNoAD ()) {
			return;
		}
        if (TJSDKBase.Instance.IsIncentReady())
        {
            TJSDKBase.Instance.ShowIncent(success =>
            {
                if (success)
                {
                    RewardObj.GetComponent<Animation>().Play();
                    AudioManager.Play(17, false);
                    // Adds RewardNum a second time and displays twice the amount; e.g. with
                    // RewardNum 50, another 50 is added and 100 is shown.
                    GameManager.Gold += RewardNum;
					TJSDKBase.Instance.AnalyzeEvent ("yq", null);
                    ShowNum.text = (RewardNum * 2).ToString();
                    // Hidden after one success, so each opening allows only one doubling.
                    Btn_Double.SetActive(false);
                    // Calls FinishCtrl.instance.CheckBuyBall after the gold total changes, which
                    // needs that instance to exist.
                    FinishCtrl.instance.CheckBuyBall();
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
