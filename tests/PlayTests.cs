/*
 * Drives whole rounds through the host's text commands ("tap", "wait", "send", "answer") and
 * checks scene objects, statics and the recorded plugin call strings. Each test gets a fresh world
 * from the GameTest constructor. Statics such as GameManager.CurrentScore, GameCtrl.Progress and
 * Time.timeScale are set directly mid-round to steer the outcome instead of scoring shots. Waits
 * advance game time, so a 12-second wait carries an arcade or match round past its clock. The
 * revive offer, the skill ball and the pause all depend on the state held at that moment.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>
/// A round of play from the start: arcade, timed and match rounds, the revive offer, the
/// resurrection skill and the pause.
/// </summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// Shorthand for the running round's controller singleton, read only after a round has started.
    /// </summary>
    static GameCtrl Game
    {
        get { return GameCtrl.instance; }
    }

    /// <summary>
    /// Counts exact matches in the recorded calls, for checks where a call must happen a set number
    /// of times rather than merely appear.
    /// </summary>
    static int Count(string call)
    {
        return Calls.FindAll(c => c == call).Count;
    }

    // Job 1: an arcade round runs out, saves the record and ends on the results; its events reach analytics.
    [Fact]
    public void ArcadeRoundSavesTheRecordAndEndsOnTheResults()
    {
        // The "send TJSDK OnADLocCallBack on" line turns the ad switch on before play. The arcade
        // round is mode 0 of the home Play button.
        Do("send TJSDK OnADLocCallBack on", "tap Home Play 0");
        Assert.True(Shown("Game/Mode1Time"));
        Assert.False(Shown("Game/Mode2Time"));
        Assert.Contains("com.tjanalyze.Main.eventsBegin(mode_Arcade)", Calls);
        Assert.Contains("com.tjanalyze.Main.events(use_BASKETBALL, null)", Calls);
        Assert.Contains("com.tjanalyze.Main.events(background_city, null)", Calls);
        // Set directly rather than scored: 49 is one below the 50 a revive offer needs, so the
        // round ends straight on the results.
        GameManager.CurrentScore = 49;

        // Twelve seconds outlasts the arcade clock and the slow-down past zero, so the finish
        // screen is up.
        Do("wait 12");

        Assert.True(Shown("Finish"));
        Assert.False(Shown("Resurrection"));
        Assert.Equal(49, GameManager.Record);
        // The 0.6 slow motion seen past zero must be undone once the results show.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("com.tjanalyze.Main.eventsEnd(mode_Arcade)", Calls);
    }

    [Fact]
    public void ArcadeBarShrinksWithScoreFlashesAtTheEndAndSlowsPastZero()
    {
        // Four seconds in, the clock is still well away from zero, so neither the flash animation
        // nor the bar tween is running yet.
        Do("tap Home Play 0", "wait 4");
        Animation flash = Game.Mode1Time.GetComponent<Animation>();
        Assert.False(flash.isPlaying);
        Assert.False(DOTween.IsTweening(Game.TimeImg));

        // Full bar: 7 - score * 0.04 s, at least 3 s.
        GameManager.CurrentScore = 50;
        Do("wait 0.1");
        // Worked number: score 50 gives 7 - 50 * 0.04 = 5 s for a full bar, so fillAmount equals
        // LeftTime / 5 to three places.
        Assert.Equal(Game.LeftTime / 5, Game.TimeImg.fillAmount, 3);
        GameManager.CurrentScore = 150;
        float left = Game.LeftTime;
        // The special-shot tip makes the clock take the new score into account. At 150 the formula
        // gives 7 - 6 = 1 s, below the 3 s floor, so LeftTime drops and the bar divides by 3.
        Do("tap Game SetTip 空心球");
        Assert.True(Game.LeftTime < left);
        Assert.Equal(Game.LeftTime / 3, Game.TimeImg.fillAmount, 3);
        // Score back to 0 so the following waits simply run the shortened clock down.
        GameManager.CurrentScore = 0;

        Do("wait 1");
        // Within 2.5 s of zero the bar flashes and tweens, but the ball is still under control and
        // time runs at full speed.
        Assert.InRange(Game.LeftTime, 0, 2.5f);
        Assert.True(flash.isPlaying);
        Assert.True(DOTween.IsTweening(Game.TimeImg));
        Assert.True(BallCtrl.bo_control);
        Assert.Equal(1, Time.timeScale);

        Do("wait 2");
        // Past zero the round runs on in negative time: control is taken away, time slows to 0.6,
        // and the pause button does nothing.
        Assert.InRange(Game.LeftTime, -2.5f, 0);
        Assert.False(BallCtrl.bo_control);
        Assert.Equal(.6f, Time.timeScale);
        Do("tap Game Pause");
        Assert.False(Shown("Pause"));

        // 4.5 more seconds carries the negative clock to its end, where the results replace the
        // slow motion at normal speed.
        Do("wait 4.5");
        Assert.True(Shown("Finish"));
        Assert.Equal(1, Time.timeScale);
    }

    // Job 2: the timed round's clock, and a special shot's second only while time remains.
    [Fact]
    public void TimedRoundClockCountsDownAndASpecialShotAddsASecondOnlyWhileTimeRemains()
    {
        // Mode 1 is the timed round, with its own clock object and a mm:ss label starting at one
        // minute.
        Do("tap Home Play 1");
        Assert.True(Shown("Game/Mode2Time"));
        Assert.False(Shown("Game/Mode1Time"));
        Assert.Equal("01:00", Text("Game/Ttime"));
        Assert.Contains("com.tjanalyze.Main.eventsBegin(mode_Time)", Calls);

        Do("wait 2.5");
        // The label shows whole seconds rounded down: 60 - 2.5 = 57.5 reads 00:57. The special
        // shot's extra second then makes 58.5, read as 00:58.
        Assert.Equal("00:57", Text("Game/Ttime"));
        Do("tap Game SetTip 空心球");
        Assert.Equal("空心球", Text("Game/SpecialTip"));
        Assert.Equal("00:58", Text("Game/Ttime"));

        // 59 more seconds leaves the clock negative. There a special shot adds nothing, LeftTime
        // keeps falling and the label holds at 00:00.
        Do("wait 59");
        float left = Game.LeftTime;
        Assert.True(left < 0);
        Do("tap Game SetTip 空心球");
        Assert.True(Game.LeftTime < left);
        Assert.Equal("00:00", Text("Game/Ttime"));

        Do("wait 5");
        Assert.True(Shown("Finish"));
        Assert.Contains("com.tjanalyze.Main.eventsEnd(mode_Time)", Calls);
    }

    // Job 3: a match level fails on time out, succeeds on progress and moves to the next level.
    [Fact]
    public void MatchLevelFailsOnTimeOutAndSucceedsOnProgress()
    {
        // The first match level has a score goal with target 10, shown in the match panel in place
        // of the usual score panel.
        Do("tap Home Match", "tap Match Play");
        Assert.Equal(MatchCtrl.GameType.游戏得分, MatchCtrl.GT);
        Assert.Equal(10, MatchCtrl.MatchTarget);
        Assert.True(Shown("Game/MatchObj"));
        Assert.False(Shown("Game/ScoreObj"));
        Assert.Equal("游戏得分：10", Text("Game/MatchText0"));
        Assert.Equal("当前进度：0", Text("Game/MatchText1"));

        // Twelve seconds with no progress runs out the level's clock, so it fails and the failure
        // screen offers a ball from the shop.
        Do("wait 12");
        Assert.Equal("闯关失败", Text("MatchFinish/Title"));
        Assert.True(Shown("MatchFinish/BallShopObj"));
        Do("tap MatchFinish Back");
        Assert.True(Shown("Match"));
        Assert.False(Shown("Game"));

        Do("tap Match Play", "wait 1");
        // Reaching the target ends the level at once as a success, with no wait and no ball offer.
        GameCtrl.Progress = 10;
        Assert.Equal("闯关成功", Text("MatchFinish/Title"));
        Assert.False(Shown("MatchFinish/BallShopObj"));
        Do("tap MatchFinish Back", "tap Match Play");
        // After clearing level one, playing again starts the next level, whose goal text names
        // another goal type with a target of 5.
        Assert.Equal("总投中数：5", Text("Game/MatchText0"));
    }

    [Fact]
    public void ProgressEndsOnlyAMatchAndOnlyAtItsTargetThenTheClockStops()
    {
        // In an arcade round Progress is ignored, even far above a match target.
        Do("tap Home Play 0");
        GameCtrl.Progress = 50;
        Assert.False(Shown("MatchFinish"));

        Do("tap Game Pause", "tap Pause Home", "tap Home Match", "tap Match Play", "wait 1");
        // 9 is one short of the target of 10: the progress text updates but the level goes on.
        GameCtrl.Progress = 9;
        Assert.Equal("当前进度：9", Text("Game/MatchText1"));
        Assert.False(Shown("MatchFinish"));
        GameCtrl.Progress = 10;
        // Once the target is reached the clock freezes, so LeftTime still equals this value after
        // 12 more seconds, and the level counter has moved to 1.
        float left = Game.LeftTime;
        Do("wait 12");
        Assert.Equal(left, Game.LeftTime);
        Assert.Equal("闯关成功", Text("MatchFinish/Title"));
        Assert.Equal(1, MatchCtrl.instance.CurrentLv);
    }

    [Fact]
    public void FailedMatchOffersOnlyABallOfItsTypeNotOwned()
    {
        // A PlayerPrefs key "Ball" + id marks an owned ball. Owning 17 but not 18 makes the
        // failure screen offer ball 18 with its skill text.
        PlayerPrefs.SetInt("Ball17", 0);
        Do("tap Home Match", "tap Match Play", "wait 12");
        Assert.Equal("使用棒球，过关更简单！", Text("MatchFinish/Tip"));
        Assert.Equal("继续战斗", Text("MatchFinish/SkillText"));

        // Once ball 18 is owned too, the next failure shows no offer.
        PlayerPrefs.SetInt("Ball18", 0);
        Do("tap MatchFinish Back", "tap Match Play", "wait 12");
        Assert.Equal("闯关失败", Text("MatchFinish/Title"));
        Assert.False(Shown("MatchFinish/BallShopObj"));
    }

    [Fact]
    public void BuyingTheOfferedBallGrantsItOnlyWhenPaid()
    {
        // _bo_buy sends the buy button to the pay plugin. BillingPays stays false for the first
        // two taps.
        ShopCtrl._bo_buy = true;
        PlayerPrefs.SetInt("Ball17", 0);
        Do("tap Home Match", "tap Match Play", "wait 12", "tap MatchFinish Buy", "tap MatchFinish Buy");
        // Each unpaid tap still reaches pay with price 6, giving a count of 2, while nothing is
        // granted and the offer stays up.
        Assert.Equal(2, Count("com.xiaomi.pay.Main.pay(6, 篮球购买18, 棒球)"));
        Assert.False(PlayerPrefs.HasKey("Ball18"));
        Assert.Equal(0, gm.CurrentBallID);
        Assert.True(Shown("MatchFinish/BallShopObj"));

        // With billing answering paid, one tap grants ball 18, equips it, sets CurrentSave to 1
        // and hides the offer.
        AndroidJavaObject.BillingPays = true;
        Do("tap MatchFinish Buy");
        Assert.True(PlayerPrefs.HasKey("Ball18"));
        Assert.Equal(18, gm.CurrentBallID);
        Assert.Equal(1, MatchCtrl.instance.CurrentSave);
        Assert.False(Shown("MatchFinish/BallShopObj"));
        Assert.True(ShopCtrl.bo_buy);
    }

    // Job 4: the revive offer with a rewarded ad resumes the round, once a round.
    [Fact]
    public void ReviveOfferWithARewardedAdResumesTheRoundOnce()
    {
        Do("send TJSDK OnADLocCallBack on", "tap Home Play 0");
        GameManager.CurrentScore = 60;
        Do("wait 12");
        Assert.True(Shown("Resurrection"));
        Assert.False(Shown("Finish"));
        // Record already reads 60 while the offer is up, so the record is saved before the offer
        // appears.
        Assert.Equal(60, GameManager.Record);

        // Yes asks for a rewarded ad. The offer stays up until the ad's closed callback arrives.
        Do("tap Resurrection Yes");
        Assert.Contains("com.gdt.dynamic.Main.showSplash()", Calls);
        Assert.True(Shown("Resurrection"));
        Do("send TJSDK OnADCallBack Splash|onADClosed");
        Assert.False(Shown("Resurrection"));
        // The revive resumes at 4.6 s, which counts down normally to 3.6 one second later.
        Assert.Equal(4.6f, Game.LeftTime, 3);
        Do("wait 1");
        Assert.Equal(3.6f, Game.LeftTime, 1);

        // A second game over in the same round ends on the results, because the offer comes only
        // once a round.
        Do("wait 8");
        Assert.True(Shown("Finish"));
        Assert.False(Shown("Resurrection"));
    }

    /// <summary>
    /// Worked cases: score 49 is below 50. Score 50 against record 70 is 20 under and is offered;
    /// against record 71 it is 21 under and is not. Score 60 with ads removed gets no offer.
    /// </summary>
    [Theory]
    [InlineData(49, 0, false, false)]
    [InlineData(50, 70, false, true)]
    [InlineData(50, 71, false, false)]
    [InlineData(60, 0, true, false)]
    public void ReviveIsOfferedForAScoreOfFiftyWithinTwentyOfTheRecordWithAds(int score, int record, bool noAd, bool offered)
    {
        GameManager.Record = record;
        if (noAd)
        {
            GameManager.RemoveAD();
        }
        Do("tap Home Play 0");
        GameManager.CurrentScore = score;
        Do("wait 12");
        Assert.Equal(offered, Shown("Resurrection"));
        Assert.Equal(!offered, Shown("Finish"));
    }

    [Fact]
    public void ReviveWithoutAnAdShowsTheTipAndNoEndsOnTheResults()
    {
        Do("tap Home Play 0");
        GameManager.CurrentScore = 60;
        Do("wait 12", "tap Resurrection Yes");
        // With no ad ready, Yes shows the no-ad tip, keeps the offer open and calls no splash.
        Assert.True(Shown("GameManager/NoAdTip"));
        Assert.True(Shown("Resurrection"));
        Assert.Equal(0, Count("com.xiaomi.ad.Main.showSplash()"));

        // Once the plugin reports a splash ready, Yes calls showSplash exactly once.
        Do("answer com.xiaomi.ad.Main isSplashReady true", "tap Resurrection Yes");
        Assert.Equal(1, Count("com.xiaomi.ad.Main.showSplash()"));

        Do("tap Resurrection No");
        Assert.False(Shown("Resurrection"));
        Assert.True(Shown("Finish"));
    }

    // Job 5: a ball with the resurrection skill revives the first game over of a round.
    [Fact]
    public void ResurrectionBallRevivesTheFirstGameOverOnly()
    {
        // Ball 18 carries the resurrection skill. At 11.5 s the arcade clock has run out and the
        // skill fires instead of the results or the offer.
        gm.CurrentBallID = 18;
        Do("tap Home Play 0", "wait 11.5");
        Assert.Equal("继续战斗", Text("Game/TSkill"));
        Assert.False(Shown("Finish"));
        Assert.False(Shown("Resurrection"));
        float left = Game.LeftTime;
        // The skill puts between 5 and 7 s back on the clock, which then counts down at normal
        // speed.
        Assert.InRange(left, 5, 7);
        Do("wait 1");
        Assert.Equal(left - 1, Game.LeftTime, 1);

        // The skill covers only the first game over, so eleven more seconds end the round on the
        // results.
        Do("wait 11");
        Assert.True(Shown("Finish"));
    }

    // Job 6: pause stops time with an interstitial; continue brings time and the banner back.
    [Fact]
    public void PauseStopsTimeAndContinueRestoresItWithTheBanner()
    {
        // With the switch on and an insert ready, pausing both stops time and calls showInsert.
        Do("send TJSDK OnADLocCallBack on", "answer com.gdt.dynamic.Main isInsertReady true", "tap Home Play 0", "wait 1", "tap Game Pause");
        Assert.True(Shown("Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("com.gdt.dynamic.Main.showInsert()", Calls);
        float left = Game.LeftTime;
        // At timeScale 0, two seconds of waiting leave LeftTime unchanged.
        Do("wait 2");
        Assert.Equal(left, Game.LeftTime);

        // Continue restores time and brings the banner back; pausing again closes it.
        Do("tap Pause Continue");
        Assert.False(Shown("Pause"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("com.gdt.dynamic.Main.showBanner()", Calls);
        Do("tap Game Pause");
        Assert.Contains("com.gdt.dynamic.Main.closeBanner()", Calls);

        // Leaving through Home puts timeScale back to 1 even though the pause had set it to 0.
        Do("tap Pause Home");
        Assert.True(Shown("Home"));
        Assert.False(Shown("Game"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Only switch on with ads shows an insert. The banner on continue follows noAd alone, not the
    /// switch.
    /// </summary>
    [Theory]
    [InlineData(false, false, false)]
    [InlineData(true, true, false)]
    [InlineData(true, false, true)]
    public void PauseShowsAnInterstitialOnlyWithTheSwitchOnAndAds(bool switchOn, bool noAd, bool shown)
    {
        if (switchOn)
        {
            Do("send TJSDK OnADLocCallBack on");
        }
        if (noAd)
        {
            GameManager.RemoveAD();
        }
        Do("answer com.xiaomi.ad.Main isInsertReady true", "answer com.xiaomi.ad.Main isBannerReady true", "tap Home Play 0", "wait 1", "tap Game Pause");
        Assert.Equal(shown, Calls.Contains("com.xiaomi.ad.Main.showInsert()"));
        Do("tap Pause Continue");
        // The showBanner call of either provider counts, so this check depends only on whether ads
        // are removed.
        Assert.Equal(!noAd, Calls.Exists(c => c.EndsWith(".showBanner()")));
    }

    /// <summary>
    /// Save 0 means the cleared level was not saved, so going home from the paused next level drops
    /// CurrentLv back to 0. With save 1 it stays at 1.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    public void HomeFromAPausedMatchDropsALevelNotSaved(int save, int level)
    {
        Do("tap Home Match", "tap Match Play", "wait 1");
        GameCtrl.Progress = 10;
        MatchCtrl.instance.CurrentSave = save;
        Do("tap MatchFinish Back", "tap Match Play", "wait 1", "tap Game Pause", "tap Pause Home");
        Assert.True(Shown("Home"));
        Assert.Equal(level, MatchCtrl.instance.CurrentLv);
    }
}
