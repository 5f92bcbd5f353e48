/*
 * Pause panel: enabling it stops game time and may show an interstitial ad. Continue resumes play
 * and restores the banner, while Home resumes time, hides ads and returns to the home scene.
 */
using UnityEngine;
using BelviNia.EvviTec.Ads;
using System;

public class PauseCtrl : SceneCtrl {

	private static Action<bool> ep;
	private void OnEnable()
	{
		// A timeScale of 0 halts scaled-time updates; the panel's own fade in SceneCtrl.OpenScene
		// still runs because that tween ignores time scale.
		Time.timeScale = 0.0f;
		TJSDKBase.Instance.CloseBanner ();
		if (TJSDKBase.Instance.IsInsertReady() && TJSDKBase.Instance. GetAdLocState () == AdLocation.AdLocState.Open&& !GameManager.IsNoAD()) {
			
			TJSDKBase.Instance.ShowInsert (null);
		}
	}

	private void OnDisable()
	{
	}

    public void Continue()
    {
        Time.timeScale = 1.0f;
        GameManager.instance.CloseScene(GameManager.SceneName.Pause);

		if (!GameManager.IsNoAD ())
		{
			TJSDKBase.Instance.ShowBanner (b => {

			}, null);
			GameManager.instance.CloseTJ ();
		}
    }

    public void Home()
    {
        Time.timeScale = 1.0f;
        TJSDKBase.Instance.CloseBanner();
        GameManager.instance.adObj.SetActive(false);
        // Same rollback as a failed match: a level beyond the saved progress is undone when the
        // player leaves it.
        if(GameCtrl.bo_match&&MatchCtrl.instance.CurrentLv>MatchCtrl.instance.CurrentSave)
        {
            MatchCtrl.instance.CurrentLv--;
        }
        GameManager.instance.ChangeTo(GameManager.SceneName.Home);
    }
}
