/*
 * Offers a revive after a game ends. Yes plays a rewarded ad and revives through
 * GameCtrl.Resurrection when the ad completes; No closes this panel and opens the finish panel
 * instead.
 */
using UnityEngine;

public class ResurrectionCtrl : SceneCtrl {

	void OnEnable()
	{
		TJSDKBase.Instance.AnalyzeEvent ("again_achieve", null);
	}

    public void Yes()
    {
		TJSDKBase.Instance.AnalyzeEvent ("again_ads", null);

		// With ads removed, the button only logs the event and does nothing else.
		if (GameManager.IsNoAD ()) {
			return;
		}
        if (TJSDKBase.Instance.IsIncentReady())
        {
            TJSDKBase.Instance.ShowIncent(success =>
            {
                if (success)
                {

                    GameManager.instance.CloseScene(GameManager.SceneName.Resurrection);
                    GameCtrl.instance.Resurrection();
                }
                else
                {
                   // An unfinished ad and an ad that is not ready both lead to the same no-ad
                   // notice.
                   StartCoroutine(GameManager.instance.ShowNoAd());
                }
            });
        }
        else
        {
            StartCoroutine(GameManager.instance.ShowNoAd());
        }
        
    }

    public static bool bo_Resurrection = false;


    public void No()
    {
        AudioManager.Play(14, false);
        GameManager.instance.CloseScene(GameManager.SceneName.Resurrection);
		GameManager.instance.OpenScene(GameManager.SceneName.Finish);
    }
}
