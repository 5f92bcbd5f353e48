/*
 * Controls one round of play. StartGame resets the score, rate and timers and chooses the mode
 * timer (a shrinking bar in mode 0, a 60-second clock in mode 1). Update counts LeftTime down
 * while bo_readtime is true. The LeftTime setter redraws the timer, toggles ball control, slows
 * time and darkens the screen at zero, and calls GameOver once time drops below −2.5. GameOver
 * then routes to a skill revive, a match result, the resurrection offer or the finish screen. The
 * static instance lets static members such as Progress and GetScore reach the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Umeng;
using Random = UnityEngine.Random;

public class GameCtrl : SceneCtrl
{

    public static GameCtrl instance;
    public Transform MainCamera;
    public GameObject BallObj;
    public GameObject Mode1Time;
    public GameObject Mode2Time;

    public Backboard[] Backboard;
    public Image TimeImg, BlackImg;
    public Text SpecialTip, TipRate, Ttime, TAddTime, TSkill;

    public static bool readtime;

    public static bool bo_match;

    /// <summary>
    /// Counts revives from the Resurrection skill this round. StartGame resets it, and GameOver
    /// allows one.
    /// </summary>
    public static int SkillResurrectionNum;

    public int currentdirection;
    /// <summary>
    /// −1 shows backboard 0, 1 shows backboard 1, and any other value hides both.
    /// </summary>
    public int CurrentDirection
    {
        get { return currentdirection; }
        set
        {
            currentdirection = value;

            if (value == -1)
            {
                Backboard[0].Appear();
                Backboard[1].Disappear();
            }
            else if (value == 1)
            {
                Backboard[1].Appear();
                Backboard[0].Disappear();
            }
            else
            {
                Backboard[0].Disappear();
                Backboard[1].Disappear();
            }
        }

    }
    public float lefttime;
    /// <summary>
    /// Base mode-0 time. The full bar length shrinks by 0.04 s per point, down to a floor of 3 s.
    /// </summary>
    public static float StartTime = 7; //开始时间
    public float LeftTime
    {
        get
        {
            return lefttime;
        }
        set
        {
            if (GameManager.Mode == 0)
            {
                // In the last 2.5 s the timer animation plays and the bar alternates between red
                // and orange. A new colour tween starts only after the previous one ends, picking
                // its target from the current red channel.
                if (value >= 0 && value <= 2.5f)
                {
                    if (!Mode1Time.GetComponent<Animation>().isPlaying)
                        Mode1Time.GetComponent<Animation>().Play();



                    if (!DOTween.IsTweening(TimeImg))
                    {
                        if (TimeImg.color.r != 1)
                        {
                            TimeImg.DOColor(new Color32(255, 43, 56, 255), .15f);

                        }
                        else
                            TimeImg.DOColor(new Color32(250, 150, 0, 255), .1f);
                    }

                }
                else
                {

                    // 0.07058824 is 18/255, the red channel of the cyan set below, so the reset
                    // runs once rather than every frame.
                    if (TimeImg.color.r != .07058824f)
                    {
                        if (DOTween.IsTweening(TimeImg))
                            TimeImg.DOKill(false);
                        TimeImg.color = new Color32(18, 254, 247, 255);
                    }


                }

                // fill = value / max(3, 7 − score × 0.04). With score 50 the full bar is 5 s, so
                // 2.5 s left gives 0.5; from score 100 on, the full bar is 3 s.
                TimeImg.fillAmount = Mathf.Max(0, value / Mathf.Max(3, StartTime - GameManager.CurrentScore * .04f));



            }
            else
            {
                if (value >= 0)
                {

                    // Mode 1 shows mm:ss; for example, 75.4 gives "01:15". Negative values leave
                    // the text unchanged.
                    Ttime.text = ((int)value / 60).ToString("00") + ":" + ((int)value % 60).ToString("00");
                }

            }


            if (value > 0)
            {
                if (BlackImg.color.a != 0)
                    BlackImg.DOFade(0, .2f);

                BallCtrl.bo_control = true;

            }
            else
            {
                // At zero or below, input stops and the dark overlay fades in. Time slows to 0.6
                // only while it is still at 1, so the sound plays once.
                BallCtrl.bo_control = false;

                if (Time.timeScale == 1)
                {
                    AudioManager.Play(6);
                    Time.timeScale = .6f;
                }

                if (BlackImg.color.a == 0)
                {
                    BlackImg.DOFade(.7058824f, 1);

                }
            }

            lefttime = value;

            // The grace period ends below −2.5, and GameOver restores normal time.
            if (value < -2.5f)
                GameOver();
        }
    }

    void Awake()
    {
        instance = this;

        // Width scales with a 720-wide reference: 720 gives 200, and 1080 gives 300.
        BlackImg.transform.SetLocalScaleX(1.0f * CameraCtrl.ScreenWidth * 200 / 720);


        if (LanguageManager.LanguageID == 1)
        {
            TAddTime.text = "+1's";
        }

        // Prefix used in SetTip for multipliers of 5 and above.
        LanguageContent = LanguageManager.Translate("火！");

        if (GameManager.instance.IsQuan)
        {
			Mode1Time.GetComponent<RectTransform>().localPosition = Vector3.one + new Vector3(0,550,0);
			Mode2Time.GetComponent<RectTransform>().localPosition = Vector3.one + new Vector3(0,550,0);

        }
    }

    private string LanguageContent;

	public GameObject MatchObj, ScoreObj;
	public Text[] MatchText;

    void OnEnable()
    {
        // Both popups start fully transparent until AddTime or ShowSkill fades them in.
        TAddTime.color = new Color(1, 1, 1, 0);
        TSkill.color = new Color(1, 1, 0, 0);

		//所有的mode的开始
        StartGame();
		// Match mode shows the target and progress panel instead of the score.
		if (bo_match)
		{
			MatchText [0].text = LanguageManager.Translate ( MatchCtrl.GT + "：") + MatchCtrl.MatchTarget;
			MatchObj.SetActive(true);
			ScoreObj.SetActive(false);
		}
		else
		{
			MatchObj.SetActive(false);
			ScoreObj.SetActive(true);
		}
    }

    void OnDisable()
    {
		// Kills any running shake tweens and recentres the camera so no offset carries into the
		// next round.
		MainCamera.DOKill (false);
		MainCamera.position = new Vector3 (0, 0, -10);
        Mode1Time.transform.localScale = Vector3.one;
    }

    void Update()
    {
        // Counts down only while bo_readtime is true and the −2.5 grace hasn't passed. Under the
        // 0.6 time scale the grace lasts longer in real time.
        if (LeftTime >= -2.5f && bo_readtime)
        {
            LeftTime -= Time.deltaTime;
        }
    }

	/// <summary>
	/// Setting it also sets RotationCtrl.bo_rotation to the same value.
	/// </summary>
	public static bool bo_readtime
	{
		get{ return readtime; }
		set
		{
			RotationCtrl.bo_rotation = value;
			readtime = value;
		}
	}

	public static int progress;
	/// <summary>
	/// The setter rewrites the progress label and, in match mode, ends the match as a success once
	/// the target is reached. It uses instance, and StartGame sets it to 0 every round.
	/// </summary>
	public static int Progress
	{
		get{ return progress; }
		set
		{
			progress = value;

			instance.MatchText [1].text =LanguageManager.Translate ( "当前进度：") + progress;

			if (progress >= MatchCtrl.MatchTarget && bo_match)
			{
				instance.GameFinish (true);
			}

		}
	}
    void GameOver()
    {
		Time.timeScale = 1;


		// With the Resurrection skill, the first timeout of a round refills the timer in place and
		// doesn't leave the game.
		if (GameManager.CurrentSkill == GameManager.BallSkill.Resurrection && SkillResurrectionNum == 0)
		{
			ShowSkill (GameManager.BallSkill.Resurrection);
			SkillResurrectionNum++;
			Resurrection ();

			GA.FinishLevel("level0");

			return;
		}

		if (bo_match)
		{
			GameFinish (false);
			return;
		}

		GameManager.TriggerGameOver();


		// The resurrection scene is offered only when the offer is unused this round, the score is
		// at least 50, the player is within 20 of the record, and ads are allowed. Example: record
		// 80 with score 60 is offered; record 90 with score 60 goes to Finish.
		if (ResurrectionCtrl.bo_Resurrection && GameManager.CurrentScore >= 50 && GameManager.Record - GameManager.CurrentScore <= 20 && !GameManager.IsNoAD ())
		{
			GameManager.instance.OpenScene (GameManager.SceneName.Resurrection);
		}
		else
		{
			GameManager.instance.OpenScene (GameManager.SceneName.Finish);

		}

    }

	public void GameFinish(bool success)
	{
		// Stops the countdown and restores normal time, which may still be 0.6, before the result
		// scene opens.
		bo_readtime = false;
		MatchFinish.bo_success = success;

		Time.timeScale = 1;

		GameManager.instance.OpenScene (GameManager.SceneName.MatchFinish);
	}

	public static int StartRecord;

	private string _ballEvent;
	private string _backgroundEvent;

    public void StartGame()
    {
        AudioManager.Play(2);

		Progress = 0;

		// Snapshot of the record before play; FinishCtrl compares the final score against it.
		StartRecord = GameManager.Record;
		BlackImg.color = new Color (1, 1, 1, 0);

        // Re-arms the resurrection offer that Resurrection consumes.
        ResurrectionCtrl.bo_Resurrection = true;

        SkillResurrectionNum = 0;
        // The timer stays frozen until bo_readtime is set true elsewhere.
        bo_readtime = false;

        GameManager.RewardGold = 0;

        GameManager.CurrentScore = 0;

        GameManager.Rate = 0;

        Ttime.text = string.Empty;
        TimeImg.fillAmount = 0;

        Mode1Time.SetActive(false);
        Mode2Time.SetActive(false);

        if (GameManager.Mode == 0)
        {


            // Mode 0 starts from StartTime and mode 1 from 60 s; either way the setter redraws the
            // timer and enables control.
            LeftTime = StartTime;

			Mode1Time.SetActive(true);
			TJSDKBase.Instance.AnalyzeEventBegin ("mode_Arcade");
		
        }
        else
        {
            //time mode

            LeftTime = 60;

			Mode2Time.SetActive(true);
			TJSDKBase.Instance.AnalyzeEventBegin ("mode_Time");
        }

        BallObj.SetActive(true);
        GameManager.TriggerGameStart();

		// A side is picked only when the direction is 0. −1 + 2 × Range(0, 2) gives −1 or 1,
		// because the integer Range excludes 2.
		if (CurrentDirection == 0)
			CurrentDirection = -1 + 2 * UnityEngine.Random.Range(0, 2);


		//设置打点事件
		switch (GameManager.instance.CurrentBallID)
		{
			case 0:
				_ballEvent = "use_BASKETBALL";
			break;
			case 1:
				_ballEvent = "use_RED_AND_BLUE";
			break;
			case 2:
				_ballEvent = "use_YELLOW";
			break;
			case 3:
				_ballEvent = "use_BOWLING_BALL";
			break;
			case 4:
				_ballEvent = "use_BLUE";
			break;
			case 5:
				_ballEvent = "use_GRAY";
			break;
			case 6:
				_ballEvent = "use_BLUE_CANDY";
			break;
			case 7:
				_ballEvent = "use_PURITY";
			break;
			case 8:
				_ballEvent = "use_BRIGHT";
			break;
			case 9:
				_ballEvent = "use_BASKETRY";
			break;
			case 10:
				_ballEvent = "use_GREEN";
			break;
			case 11:
				_ballEvent = "use_RED_CANDY";
			break;
			case 12:
				_ballEvent = "use_MAPLE_LEAVES";
			break;
			case 13:
				_ballEvent = "use_CROSS";
			break;
			case 14:
				_ballEvent = "use_CHI";
			break;
			case 15:
				_ballEvent = "use_HOU";
			break;
			case 16:
				_ballEvent = "use_U.S.A";
			break;
			case 17:
				_ballEvent = "use_EAGLE";
			break;
			case 18:
				_ballEvent = "use_BASEBALL";
			break;
			case 19:
				_ballEvent = "use_BREADBALL";
			break;
			case 20:
				_ballEvent = "use_MIN";
			break;
			case 21:
				_ballEvent = "use_MEM";
			break;
			case 22:
				_ballEvent = "use_SUN";
			break;
			case 23:
				_ballEvent = "use_RUGBY";
			break;
			case 24:
				_ballEvent = "use_GREEN_CANDY";
			break;
			case 25:
				_ballEvent = "use_Tai_Chi";
			break;
			case 26:
				_ballEvent = "use_BEACH_BALL";
			break;
			case 27:
				_ballEvent = "use_Peking_Opera_Mask";
			break;
			case 28:
				_ballEvent = "use_SPALDING";
			break;
			case 29:
				_ballEvent = "use_MASTERBALL";
			break;
			case 30:
				_ballEvent = "use_NBA";
			break;
			case 31:
				_ballEvent = "use_FOOTBALL";
			break;
			case 32:
				_ballEvent = "use_RED_LEAVES";
			break;
			case 33:
				_ballEvent = "use_VOLLEYBALL";
			break;
			case 34:
				_ballEvent = "use_THE_EUROPEAN_CUP_BALL";
			break;
			case 35:
				_ballEvent = "use_TENNIS_BALL";
			break;
			case 36:
				_ballEvent = "use_FAIRY_BALL";
			break;
			case 37:
				_ballEvent = "use_NUMBER_1";
			break;
			case 38:
				_ballEvent = "use_F_BALL";
			break;
		}

		TJSDKBase.Instance.AnalyzeEvent (_ballEvent,null);

		// Same mapping for the background; an unmatched ID keeps the previous name.
		switch (GameManager.instance.CurrentSceneID)
		{
			case 0:
				_backgroundEvent = "background_city";
			break;
			case 1:
				_backgroundEvent = "background_beach";
			break;
			case 2:
				_backgroundEvent = "background_stadium";
			break;
			case 3:
				_backgroundEvent = "background_night";
			break;
			case 4:
				_backgroundEvent = "background_cosmos";
			break;
		}

		TJSDKBase.Instance.AnalyzeEvent (_backgroundEvent,null);
    }

    public void Resurrection()
    {
        AudioManager.Play(2);

        // Uses up the resurrection offer, so GameOver won't open that scene again this round.
        ResurrectionCtrl.bo_Resurrection = false;

        BlackImg.DOFade(0, .2f);
        bo_readtime = false;
        GameManager.Rate = 0;

        Ttime.text = string.Empty;
        TimeImg.fillAmount = 0;


        if (GameManager.Mode == 0)
        {
            // Mode 0 refills to the full bar length for the current score; mode 1 grants 15 s.
            LeftTime = Mathf.Max(3, StartTime - GameManager.CurrentScore * .04f);



        }
        else
        {
            //time mode

            LeftTime = 15;

        }


        if (CurrentDirection == 0)
            CurrentDirection = -1 + 2 * UnityEngine.Random.Range(0, 2);

        BallObj.SetActive(true);
    }

    public void SetTip(string _tip)
    {
        // The tip starts off-screen left, slides to the centre in 0.4 s, holds 0.7 s, then leaves
        // to the right.
        SpecialTip.transform.SetLocalPositionX(-1000);

        SpecialTip.text = _tip;
        // The multiplier shows only above 1; 5 and above get the translated prefix.
        if (GameManager.Rate > 1)
        {
            if (GameManager.Rate >= 5)
                TipRate.text = LanguageContent + GameManager.Rate + "x";
            else
                TipRate.text = GameManager.Rate + "x";
        }
        else
        {
            TipRate.text = string.Empty;
        }

        SpecialTip.transform.DOLocalMoveX(.0f, .4f).OnComplete(() =>
        {
            SpecialTip.transform.DOLocalMoveX(1000, .4f).SetDelay(.7f);
        });



        // In time mode, each tip while time remains adds one second.
        if (GameManager.Mode == 1)
            if (LeftTime > 0)
                AddTime();
    }

    public void AddTime()
    {
        LeftTime += 1;

        TAddTime.color = new Color(1, 1, 1, 1);
        TAddTime.DOFade(0, .2f).SetDelay(.5f);
    }

    public static void GetScore()
    {

        // The shake starts 0.2 units from the centre in a random direction.
        float degree = Random.Range(0, 360);

        Vector3 dir = new Vector3(Mathf.Cos(degree * Mathf.Deg2Rad), Mathf.Sin(degree * Mathf.Deg2Rad), 0) * .2f;


        dir.z = -10;

        instance.MainCamera.DOMove(dir, .1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {

            // Each step reverses and halves the offset (0.2, −0.1, 0.05) before returning to the
            // centre. z is reset because scaling would turn −10 into 5.
            dir *= -.5f;
            dir.z = -10;
            instance.MainCamera.DOMove(dir, .3f).OnComplete(() =>
            {

                dir *= -.5f;
                dir.z = -10;
                instance.MainCamera.DOMove(dir, .3f).OnComplete(() =>
                {
                    instance.MainCamera.DOMove(new Vector3(0, 0, -10), .3f);

                });


            });


        });

        // Subscribers are notified right after the shake starts, without waiting for it.
        if (GetScoreEvent != null)
            GetScoreEvent();

    }

    public static Action GetScoreEvent;


    public void BreakRecord()
    {
        SpecialTip.text = LanguageManager.Translate("新纪录！");

        NewRecord.Play();
    }

    public ParticleSystem NewRecord;


    public void ShowSkill(GameManager.BallSkill _BS)
    {
		string _s = string.Empty;
        // Maps the skill to a translation key. An unmatched skill translates an empty string.
        switch (_BS)
        {
		case GameManager.BallSkill.AddTime:
			_s = "时间增加";
			break;
		case GameManager.BallSkill.DoubleScore:
			_s = "双倍积分";
			break;
		case GameManager.BallSkill.TripleScore:
			_s = "三倍积分";
			break;
		case GameManager.BallSkill.Resurrection:
			_s = "继续战斗";

			break;
		case GameManager.BallSkill.Heavy:
			_s = "地心引力";
			break;
		case GameManager.BallSkill.Smaller:
			_s = "球体变小";
			break;
		case GameManager.BallSkill.DoubleGold:
			_s = "双倍金币";
			break;
		case GameManager.BallSkill.TripleGold:
			_s = "三倍金币";
			break;
        }
		TSkill.text = LanguageManager.Translate(_s);
        
        TSkill.color = new Color(1, 1, 0, 1);
        TSkill.DOFade(0, .2f).SetDelay(1);


    }

    public void Pause()
    {
        // Pausing is ignored once time has run out.
        if (LeftTime <= 0)
            return;
		if (bo_match)
		{
			TJSDKBase.Instance.AnalyzeEvent ("suspend",null);
		}
		else
		{
			TJSDKBase.Instance.AnalyzeEvent ("Ordinary_pause",null);
		}
		
		GameManager.instance.OpenScene (GameManager.SceneName.Pause);
    }

}
