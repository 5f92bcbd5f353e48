/*
 * Purchase reward popup that shows a ball, a gold amount, or both, taken from static values that
 * callers set before opening it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reward2Ctrl : SceneCtrl {

    public Image BallImg;
    public Text GoldText;
    public GameObject[] Reward;

    void OnEnable()
    {
        // Zero means no ball reward, so ball id 0 can never be shown here.
        if(BallID>0)
        {
            BallImg.sprite = GameManager.instance.BallSp[BallID];
            Reward[0].SetActive(true);
        }
        if(GoldNum>0)
        {
            GoldText.text ="x"+ GoldNum;
            Reward[1].SetActive(true);
        }
    }

    void OnDisable()
    {
        // Resetting on close keeps a later opening from showing a stale reward.
        GoldNum = 0;
        BallID = 0;
        Reward[0].SetActive(false);
        Reward[1].SetActive(false);
    }

    public void Close()
    {
        AudioManager.Play(14, false);
        GameManager.instance.CloseScene(GameManager.SceneName.Reward2);
    }

    public static int GoldNum=0;

    public static int BallID = 0;
}
