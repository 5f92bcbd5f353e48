/*
 * Shows the end-of-match result panel. On enable it fades out the game scene and reads the static
 * bo_success flag. On success it reports a finished level and advances MatchCtrl.CurrentLv. On
 * failure it reports the failure, may roll the level back, and offers a ball the player does not
 * own yet. SetShopBall stores the offered ball in BallId, and Buy later pays for that same BallId
 * through TJSDKBase and records ownership in PlayerPrefs when payment succeeds. Back returns to
 * the match menu.
 */
using UnityEngine;
using   UnityEngine.UI;

public class MatchFinish : SceneCtrl
{
   
    public Text Title;
    public Text SkillText;
    public Text Tip;
    public Image TitleImg;

    public Image BallImg;

    public Sprite FailSp;

    public GameObject BallShopObj;

    private int BallId;

	/// <summary>
	/// Static, so the caller sets it before this panel is enabled; OnEnable reads it once to pick
	/// the success or failure branch, and Back reads it again for analytics.
	/// </summary>
	public static bool bo_success = false;
    private System.Collections.Generic.List<int> ShopID = new System.Collections.Generic.List<int>();
    void Awake()
    {
    }

    void OnEnable()
    {
        DG.Tweening.ShortcutExtensions46.DOFade(GameManager.instance.Scenes[(int)GameManager.SceneName.Game].CG, 0, 0.5f);

        GameCtrl.instance.CurrentDirection = 0;

        if (bo_success)
        {
            BallShopObj.SetActive(false);
            TitleImg.overrideSprite=null;
            Title.text = LanguageManager.Translate("闯关成功");

            if(AchievementCtrl.AchieveLv > 0)
            {
                // Gives a global level number across tiers of 7 levels each, computed before
                // CurrentLv is incremented; e.g. AchieveLv 2 and CurrentLv 3 give 7 + 3 + 1 = 11,
                // reported as "level11".
                var n = (AchievementCtrl.AchieveLv - 1) * 7 + MatchCtrl.instance.CurrentLv + 1;

                Umeng.GA.FinishLevel("level" + n);
            }

            MatchCtrl.instance.CurrentLv++;
        }
        else
        {
            var n = (AchievementCtrl.AchieveLv - 1) * 7 + MatchCtrl.instance.CurrentLv + 1;

            TJSDKBase.Instance.AnalyzeEvent("match_fail", null);

            Umeng.GA.FailLevel("level" + n);
            SetShopBall();
            TitleImg.overrideSprite = FailSp;

            // Only a level beyond the saved progress is rolled back, so failing a level already
            // reached keeps CurrentLv unchanged.
            if (MatchCtrl.instance.CurrentLv > MatchCtrl.instance.CurrentSave)
            {
                MatchCtrl.instance.CurrentLv--;
            }
            Title.text = LanguageManager.Translate("闯关失败");

        }

        // Resizes to whichever sprite was just chosen: the fail sprite, or the base sprite
        // restored by clearing overrideSprite.
        TitleImg.SetNativeSize();
    }

    void SetShopBall()
    {
        ShopID.Clear();
        var arr = new int[0];
        // The candidate ball ids depend on the current game type; a type with no case leaves the
        // array empty, which hides the offer below.
        switch (MatchCtrl.GT)
        {
            case MatchCtrl.GameType.游戏得分:
                arr = new[]{17, 18};
                break;
            case MatchCtrl.GameType.总投中数:
                arr = new[] { 17, 18 };
                break;
            case MatchCtrl.GameType.最高连中:
                arr = new[] { 17, 18 };
                break;
            case MatchCtrl.GameType.擦板球:
                arr = new[] { 18, 14, 19 };
                break;
            case MatchCtrl.GameType.空心球:
                arr = new[] { 18, 20 };
                break;
            case MatchCtrl.GameType.高弧度球:
                arr = new[] { 18, 20 };
                break;
            case MatchCtrl.GameType.压哨球:
                arr = new[] { 18, 17, 19 };
                break;
        }

        ShopID = new System.Collections.Generic.List<int>(arr);
        // Drops balls the player already owns, which are marked by a "Ball"+id PlayerPrefs key.
        ShopID.RemoveAll(i => PlayerPrefs.HasKey("Ball" + i));
        if(ShopID.Count==0)
        {
            BallShopObj.SetActive(false);
        }
        else
        {
            BallShopObj.SetActive(true);
            // Random.Range with int arguments excludes the upper bound, so the index always falls
            // inside ShopID.
            BallId = ShopID[UnityEngine.Random.Range(0, ShopID.Count)];
            SkillText.text = GameDataManager.BallSkill(BallId);
            Tip.text = string.Format(LanguageManager.Translate("使用{0}，过关更简单！"), GameDataManager.BallName[BallId]);
            BallImg.sprite = GameManager.instance.BallSp[BallId];
            BallImg.SetNativeSize();
        }
    }
    public void Back()
    {
        AudioManager.Play(14, false);
        if (bo_success)
        {
            TJSDKBase.Instance.AnalyzeEvent("Game_success", null);
        }
        else
        {
            TJSDKBase.Instance.AnalyzeEvent("Game_failure", null);
        }
        GameManager.instance.ChangeTo(GameManager.SceneName.Match);
    }

    public void Buy()
    {
        AudioManager.Play(14, false);
        // Shared purchase lock; setting it false also makes ShopCtrl re-enable it one second
        // later, which needs ShopCtrl.instance to have been set by its Awake.
        if (ShopCtrl.bo_buy)
        {
            ShopCtrl.bo_buy = false;
            TJSDKBase.Instance.AnalyzeEvent("Baseball_purchase", null);
            TJSDKBase.Instance.PayAndroid("6", "篮球购买" + BallId, GameDataManager.BallName[BallId], (b) =>
            {
                if (b)
                {
                    PlayerPrefs.SetInt("Ball" + BallId, 0);
                    GameManager.instance.CurrentBallID = BallId;
                    // Moves saved progress to one past the current level, so the rollback rule in
                    // OnEnable and PauseCtrl.Home no longer lowers CurrentLv for this level.
                    MatchCtrl.instance.CurrentSave = MatchCtrl.instance.CurrentLv + 1;
                    BallShopObj.SetActive(false);
                }
                // Runs for both outcomes, so a declined payment does not block later purchases.
                ShopCtrl.bo_buy = true;
            });

        }
    }
}
