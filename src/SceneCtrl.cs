/*
 * Base class for panels: it caches the CanvasGroup, fades a panel in on OpenScene and hides it at
 * once on CloseScene.
 */
using UnityEngine;
using DG.Tweening;
public class SceneCtrl : MonoBehaviour {

    [HideInInspector]
    public CanvasGroup cg;
    public CanvasGroup CG
    {
        get
        {
            if (cg == null)
            {
                cg = GetComponent<CanvasGroup>();
            }
            return cg;
        }
    }


    public virtual void OpenScene()
    {
        // Stops a fade still running from an earlier open before restarting from alpha 0.
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        // SetUpdate(true) makes the tween ignore Time.timeScale, so panels still fade in while the
        // game is paused.
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
    }

    public virtual void CloseScene()
    {
        gameObject.SetActive(false);
    }
}
