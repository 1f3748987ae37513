/*
 * Runs one game scene built from named UI panels. Awake looks up each panel by name, hides most of
 * them, hooks back-button and app-pause events from SystemManager and signs in to Google Play
 * Games; Start loads the rank and works out whether the daily gift can be claimed. Button
 * callbacks switch panels on and off and tween the title and bottom bars: OnPlay starts a run
 * through GameManager, ApplyResult shows the result panel, and OnFloor returns to the title. Each
 * panel's activeSelf flag serves as the record of which screen is open, and the back-button
 * handler relies on it. The daily gift timer is kept in PlayerPrefs as a Unix timestamp and is
 * re-read in Start, Update and UpdateMainProperty.
 */
using PelbeLor;
using System;
using UnityEngine;

using PelbeLor.Library.Unity;
using PelbeLor.Library;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;


public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Every panel reference is filled in Awake through GameObject.Find, which only finds active
    /// objects, so each panel must start active in the scene and is hidden only after it has been
    /// found.
    /// </summary>
    GameObject m_gameLayer;
    GameObject m_uiTitle;
    GameObject m_uiResult;
    GameObject m_btStart;
    GameObject m_uiReward;
    GameObject m_uiGift;

    GameObject m_uiBottom;
    GameObject m_popUpPause;
    GameObject m_popUpExit;
    GameObject m_uiShop;
    GameObject m_uiShopNinja;
    GameObject m_uiGame;
    GameObject m_pauseTimer;

    GameObject m_uiHowToPlay;
    GameObject m_popUpOption;

    GameObject m_popUpBuy;



    GameObject m_uiInGame;
    UILabel m_mainCoin;
    UILabel m_mainBestScore;
    UILabel m_mainScore;
    UILabel m_mainRank;

    Ninja m_ninja;

    GameObject m_floor;
    /// <summary>
    /// Taken in Awake from the "bg_object01" child of Floor and placed under the ninja's floor in
    /// OnResultContinue.
    /// </summary>
    [HideInInspector]
    public GameObject m_floorGround;
    /// <summary>
    /// Taken in Awake so that InitFloor can put the floor back at its starting place.
    /// </summary>
    Vector3 m_floorOriginPosition;


    /// <summary>
    /// Cleared by the first OnPlay.
    /// </summary>
    bool m_isTitleIntro = true;
    /// <summary>
    /// Goes up by one each time ApplyResult shows a result, continues included.
    /// </summary>
    int m_gamePlayed = 0;

    /// <summary>
    /// Set when a shop opens and cleared when it closes through its close callback or the back
    /// button.
    /// </summary>
    bool m_isOnShop;
    bool m_isOnShopNinja;
    /// <summary>
    /// Only the presence of this key counts: it marks that the how-to panel has been shown once.
    /// </summary>
    const string m_kTutorialKey = "Tutorial";



    /// <summary>
    /// Sprites for the leaderboard and achievement buttons; Awake assigns only the aos pair.
    /// </summary>
    public Sprite ios_leaderboard;
    public Sprite ios_acheieve;
    public Sprite aos_leaderboard;
    public Sprite aos_acheieve;

    /// <summary>
    /// True once 24 hours have passed since the last recorded claim, or when no claim is stored;
    /// Update counts down only while it is false.
    /// </summary>
    bool isGiftGet;

    /// <summary>
    /// Last claim time in UTC, built from the Unix seconds stored under "LastDailyGiftTime".
    /// </summary>
    DateTime m_lastDailyGiftTime;

    UILabel GiftTimeLabel;

    /// <summary>
    /// Creates the manager singletons first so later lookups through Instance find them, and
    /// registers the pause button callback while GameLayer is still active, before hiding it.
    /// </summary>
    void Awake()
    {
        TMonoSingleton<GameManager>.Create();
        TMonoSingleton<OptionManager>.Create();

        m_gameLayer = GameObject.Find("GameLayer");
        TouchUtility.SetCallback("PauseButton", OnBtPauseCallback, 100);
        m_gameLayer.SetActive(false);

        m_uiTitle = GameObject.Find("UITitle");
        m_uiResult = GameObject.Find("UIResult");
        m_uiResult.SetActive(false);

        m_btStart = GameObject.Find("UIStart");
        m_btStart.SetActive(true);

        m_uiReward = GameObject.Find("UIReward");
        m_uiReward.SetActive(false);

        m_uiGift = GameObject.Find("UIGift");
        m_uiGift.SetActive(false);

        m_uiBottom = GameObject.Find("UIBottom");

        // ios || aos leader board button sprite change
        var bt_leader = m_uiBottom.transform.Find("BtLeaderboard").GetComponent<UI2DSprite>();
        bt_leader.sprite2D = aos_leaderboard;

        var bt_acheieve = m_uiBottom.transform.Find("BtAchivement").GetComponent<UI2DSprite>();
        bt_acheieve.sprite2D = aos_acheieve;

        m_popUpPause = GameObject.Find("PopUpPause");
        m_popUpPause.SetActive(false);

        m_popUpExit = GameObject.Find("PopUpExit");
        m_popUpExit.SetActive(false);

        m_uiShop = GameObject.Find("UIShop");
        m_uiShop.SetActive(false);

        m_uiShopNinja = GameObject.Find("UIShopNinja");
        m_uiShopNinja.SetActive(false);

        m_uiGame = GameObject.Find("UIGame");
        m_uiGame.SetActive(false);

        m_pauseTimer = GameObject.Find("PauseTimer");
        m_pauseTimer.SetActive(false);

        m_uiHowToPlay = GameObject.Find("UIHowTo");
        // The key is checked before the next line writes it, so the how-to panel appears on the
        // first launch only and stays hidden on later launches.
        m_uiHowToPlay.SetActive(!PlayerPrefs.HasKey(m_kTutorialKey));

        PlayerPrefs.SetInt(m_kTutorialKey, 1);


        m_popUpOption = GameObject.Find("PopUpOption");
        m_popUpOption.SetActive(false);

        m_popUpBuy = GameObject.Find("PopUpBuy");
        m_popUpBuy.SetActive(false);

        m_ninja = GameObject.Find("Ninja").GetComponent<Ninja>();

        m_floor = GameObject.Find("Floor");
        m_floorOriginPosition = m_floor.transform.localPosition;
        m_floorGround = m_floor.transform.Find("bg_object01").gameObject;

        // Touch input stays off on the title screen until OnPlay turns it on.
        TMonoSingleton<TouchManager>.Instance.isTouchEnabled = false;

        // Sends the hardware back button, app pause and resume into this scene's handlers.
        TMonoSingleton<SystemManager>.Instance.SetOnBackPressCallback(OnBackPressedCallback);
        TMonoSingleton<SystemManager>.Instance.SetOnApplicationPauseCallback(OnApplicationPauseCallback);
        TMonoSingleton<SystemManager>.Instance.SetOnUpdateResumeCallback(OnApplicationResumeCallback);

        m_uiInGame = GameObject.Find("UIInGame");
        m_uiInGame.SetActive(false);

        // GoogleGameService
        LoginGameService();

        // The main labels sit under UIStart's children and are found here before
        // UpdateMainProperty writes to them.
        m_mainCoin = m_btStart.transform.Find("BtChoco").Find("LabelChoco").GetComponent<UILabel>();
        m_mainBestScore = m_btStart.transform.Find("Labels").Find("LabelBestScoreNum").GetComponent<UILabel>();
        m_mainScore = m_btStart.transform.Find("Labels").Find("LabelScoreNum").GetComponent<UILabel>();
        m_mainRank = m_btStart.transform.Find("Labels").Find("LabelRankNum").GetComponent<UILabel>();

        // Placeholder text, replaced straight away by UpdateMainProperty with UserManager values
        // and the ninja's score.
        m_mainCoin.text = "0";
        m_mainBestScore.text = string.Empty;
        m_mainScore.text = string.Empty;
        m_mainRank.text = string.Empty;
        UpdateMainProperty();

        GooglePlayGames.OurUtils.Logger.DebugLogEnabled = false;
    }

    

    /// <summary>
    /// Called at the end of Start, after the rank load has been started.
    /// </summary>
    void initAd()
    {
        var adManager = TMonoSingleton<SPASAdManager>.Instance;

        adManager.InitAdMob();
    }

    /// <summary>
    /// google play game login
    /// </summary>
    private void LoginGameService()
    {
        // Activates PlayGamesPlatform with a default configuration so that Social.Active and
        // Social.localUser use it. If the user is not signed in, it signs in first. The sign-in
        // result s is not checked, so LoadScores is tried either way. Rank and best score reach
        // UserManager only when the load reports success.
        PlayGamesClientConfiguration config = new
                               PlayGamesClientConfiguration.Builder()
                                  .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        // 인증이 안되있을 경우 
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool s) =>
            {
                // AllTime scope makes the rank and best score cover all time rather than a recent
                // window.
                leaderBoard.timeScope = TimeScope.AllTime;

                leaderBoard.LoadScores((bool load) =>
                {

                    if (load)
                    {
                        TMonoSingleton<UserManager>.Instance.ApplyUserRank(leaderBoard.localUserScore.rank);
                        TMonoSingleton<UserManager>.Instance.ApplyBestScore((int)leaderBoard.localUserScore.value);
                    }
                });
            });
        }
        else
        {
            leaderBoard.timeScope = TimeScope.AllTime;
            leaderBoard.LoadScores((bool load) =>
            {

                if (load)
                {
                    TMonoSingleton<UserManager>.Instance.ApplyUserRank(leaderBoard.localUserScore.rank);
                    TMonoSingleton<UserManager>.Instance.ApplyBestScore((int)leaderBoard.localUserScore.value);
                }
            });
        }
    }
    /// <summary>
    /// A field initializer runs before Awake, so leaderBoard already exists when LoginGameService
    /// uses it.
    /// </summary>
    PlayGamesLeaderboard leaderBoard = new PlayGamesLeaderboard(GPGSIds.leaderboard_best_score);
    // Use this for initialization
    void Start()
    {
        // Starts the same sign-in and score load again. Its closing UpdateMainProperty call shows
        // whatever UserManager holds at that moment, which can come before the load finishes.
        LoadRank();

        GiftTimeLabel = GameObject.Find("BtGiftBox").transform.Find("LabelTime").GetComponent<UILabel>();

        if (PlayerPrefs.HasKey("LastDailyGiftTime"))
        {


            // The value is stored as Unix seconds in an int PlayerPrefs entry.
            m_lastDailyGiftTime = Utility.ConvertFromUnixTimestamp(PlayerPrefs.GetInt("LastDailyGiftTime"));

            // Example: a claim at 10:00 UTC yesterday makes the gift available again from 10:00
            // UTC today.
            if (m_lastDailyGiftTime.AddHours(24) <= DateTime.UtcNow)
            {
                isGiftGet = true;
            }
            else
            {
                isGiftGet = false;
            }
        }
        else
        {
            // No stored claim means the gift has never been taken, so it is available at once.
            isGiftGet = true;
        }

        // When the gift is locked, the label is left alone here and Update writes the countdown on
        // the next frame.
        if (isGiftGet)
        {
            GiftTimeLabel.text = StringBagStorage.Instance.GetString("main_gift");
        }

        




        initAd();
    }




    


    // Update is called once per frame
    void Update()
    {
        // Each frame while the gift is locked, the remaining time is worked out again. When it
        // reaches zero, the flag flips and the countdown stops until UpdateMainProperty reads
        // PlayerPrefs again.
        if (!isGiftGet)
        {
            TimeSpan time = CalGiftTime();
            if (time.TotalSeconds <= 0)
            {
                isGiftGet = true;
                GiftTimeLabel.text = StringBagStorage.Instance.GetString("main_gift");
            }
            else
            {
                // Only the Hours component is shown, not TotalHours. Example: 5 h 3 min 9 s left
                // shows 05:03:09.
                GiftTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
            }
        }
    }

    /// <summary>
    /// Returns the time until 24 hours after the last claim; the result turns negative once that
    /// moment has passed.
    /// </summary>
    TimeSpan CalGiftTime()
    {
        DateTime t = m_lastDailyGiftTime.AddHours(24);

        TimeSpan time = t - DateTime.UtcNow;
        return time;
    }

    /// <summary>
    /// Unlike LoginGameService, this does not set timeScope and relies on the value already set
    /// there. The closing UpdateMainProperty call runs right away, not after the async load.
    /// </summary>
    public void LoadRank()
    {
        if (leaderBoard != null)
        {
            if (Social.localUser.authenticated == false)
            {
                Social.localUser.Authenticate((bool s) =>
                {
                    leaderBoard.LoadScores((bool load) =>
                   {

                       if (load)
                       {
                           TMonoSingleton<UserManager>.Instance.ApplyUserRank(leaderBoard.localUserScore.rank);
                           TMonoSingleton<UserManager>.Instance.ApplyBestScore((int)leaderBoard.localUserScore.value);
                       }
                   });
                });
            }
            else
            {
                leaderBoard.LoadScores((bool load) =>
                {

                    if (load)
                    {
                        TMonoSingleton<UserManager>.Instance.ApplyUserRank(leaderBoard.localUserScore.rank);
                        TMonoSingleton<UserManager>.Instance.ApplyBestScore((int)leaderBoard.localUserScore.value);
                    }
                });
            }
        }


        UpdateMainProperty();
    }

    /// <summary>
    /// The touch phase and position are ignored, so every reported touch on the pause button opens
    /// the pause popup.
    /// </summary>
    public void OnBtPauseCallback(TouchPhase phase, Vector3 pos)
    {
        OpenPopUpPause();
    }

    /// <summary>
    /// Signs in first when needed, and shows the leaderboard UI only if that sign-in succeeds.
    /// </summary>
    public void OnBtLeaderCallback()
    {
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
				if (success)
				{
					Social.Active.ShowLeaderboardUI ();
				}
            });
        }
        else
        {
            Social.Active.ShowLeaderboardUI();
        }
    }
    /// <summary>
    /// Same sign-in-then-show pattern as the leaderboard button, for achievements.
    /// </summary>
    public void OnBtAchivementCallback()
    {
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
				if (success)
				{
					Social.Active.ShowAchievementsUI ();
				}
            });
        }
        else
            Social.Active.ShowAchievementsUI();
    }

    public void OnBtGiftBox()
    {
        m_uiGift.SetActive(true);
    }
    public void OnBtReward()
    {
        m_uiReward.SetActive(true);
    }

    /// <summary>
    /// reward video button press
    /// </summary>
    public void OnBtnPlayVideo()
    {
        Debug.Log("PlayButton Down");

        // The 30 coins are granted before the ad call, so they stay granted even if the Java call
        // below throws; any exception there is only logged as a warning.
        TMonoSingleton<UserManager>.Instance.IncreaseCoin(30);


        Debug.Log("iioopp 1:OnBtnPlayVideo");
        
        try
        {

            // Calls the static showInterstitial method on an Android Java class.
            AndroidJavaClass cls_Unity = new AndroidJavaClass("com.pmads.ADManager");
            cls_Unity.CallStatic("showInterstitial");
        }
        catch(Exception ex)
        {
            Debug.LogWarning(ex.Message);
        }
    }
    public void OnBtNoAdsCallback()
    {
    }
    public void OnBtnShopNinja()
    {
        // 바텀 버튼을 내리지 않는다. 
        m_isOnShopNinja = true;

        m_uiShopNinja.SetActive(true);
        m_btStart.SetActive(false);
        ShopItemNinja.UpdateShopItems();
    }
    public void OnBtShopCallback()
    {
        // Only sets the flag and hides the start panel; m_uiShop is not turned on here.
        m_isOnShop = true;

        m_btStart.SetActive(false);
    }
    public void OnBtnShopCoin()
    {
        m_isOnShop = true;
        m_uiShop.SetActive(true);

        m_btStart.SetActive(false);
    }

    /// <summary>
    /// With isContinue true, the game layers stay active behind the result panel so
    /// OnResultContinue can resume the run. Otherwise they are hidden. The played-game counter goes
    /// up in both cases.
    /// </summary>
    public void ApplyResult(GameResult result, bool isContinue = false)
    {
        if (!isContinue)
        {
            m_uiGame.SetActive(false);
            m_uiInGame.SetActive(false);
            m_gameLayer.SetActive(false);
        }

        m_uiResult.SetActive(true);
        m_uiResult.GetComponent<UITweener>().PlayForward();

        m_uiResult.GetComponent<UIResult>().SetResult(result.score, result.isNewBest,isContinue);

        m_gamePlayed++;
    }

    /// <summary>
    /// The start panel and bottom bar come back only when no run is active; during a run, closing
    /// the shop drops back onto the game.
    /// </summary>
    public void OnShopClosed()
    {
        m_isOnShop = false;
        m_uiShop.SetActive(false);
        if (!m_gameLayer.activeSelf)
        {
            m_btStart.SetActive(true);
            m_uiBottom.GetComponent<UITweener>().PlayForward();
        }

        UpdateMainProperty();
    }
    /// <summary>
    /// Unlike OnShopClosed, this restores the start panel without checking whether a run is active.
    /// </summary>
    public void OnShopNinjaClosed()
    {
        m_isOnShopNinja = false;
        m_uiShopNinja.SetActive(false);
        m_btStart.SetActive(true);
        UpdateMainProperty();
    }
    public void OnTitleTweenFinish()
    {
        m_btStart.SetActive(true);
    }

    public bool IsShopActive()
    {
        return m_uiShop.activeSelf;
    }

	/// <summary>
	/// Plays the tweens first, then turns on the game layer and touch, starts the game, resets the
	/// ninja's continue state and clears IsContinue. The jump button callback is registered last,
	/// with priority 50 against the pause button's 100.
	/// </summary>
	public void OnPlay()
	{
		m_uiResult.GetComponent<UITweener> ().PlayReverse ();

		m_uiTitle.GetComponent<UITweener> ().PlayForward ();
		m_uiBottom.GetComponent<UITweener> ().PlayReverse ();

        UpdateMainProperty();

		m_isTitleIntro = false;
		m_btStart.SetActive (false);

		m_gameLayer.SetActive (true);
		TMonoSingleton<TouchManager>.Instance.isTouchEnabled = true;

		m_uiGame.SetActive (true);
		m_uiInGame.SetActive (true);

		TMonoSingleton<GameManager>.Instance.StartGame ();

		m_ninja.InitContinue ();
		TMonoSingleton<GameManager>.Instance.IsContinue = false;

		TouchUtility.SetCallback ("BtJump", m_ninja.OnBtJumpCallback, 50);
	}
	/// <summary>
	/// Returns to the title. The rank is refreshed only if the user is already signed in; no
	/// sign-in prompt appears here. Touch is turned off again.
	/// </summary>
	public void OnFloor()
	{
        if (Social.localUser.authenticated)
        {
            leaderBoard.LoadScores((bool load) =>
            {

                if (load)
                {
                    TMonoSingleton<UserManager>.Instance.ApplyUserRank(leaderBoard.localUserScore.rank);
                    TMonoSingleton<UserManager>.Instance.ApplyBestScore((int)leaderBoard.localUserScore.value);
                }
            });
        }

        m_btStart.SetActive (true);
		GameObject.Find ("UITitle").GetComponent<UITweener> ().PlayReverse ();

		m_uiBottom.GetComponent<UITweener> ().PlayForward ();

		TMonoSingleton<TouchManager>.Instance.isTouchEnabled = false;
	}
	public void EnableStart()
	{
		m_btStart.SetActive (true);
	}
	public void DisableStart()
	{
		m_btStart.SetActive (false);
	}

	/// <summary>
	/// Resets the current wall and puts the ground under the ninja's floor at y = -3.97 + (Floor -
	/// 1) * 2. Example: Floor 1 gives -3.97 and Floor 3 gives 0.03. The pause timer then starts the
	/// countdown before play resumes.
	/// </summary>
	public void OnResultContinue(bool isCoin = false)
	{
		m_uiResult.SetActive (false);

		Vector3 p = m_floor.transform.localPosition;

		m_floor.transform.localPosition = p;

		m_gameLayer.transform.Find ("Walls").GetComponent<Walls> ().GetCurrentWall ().ResetWall ();

		m_floorGround.SetActive (true);

		m_floorGround.transform.localPosition = new Vector3 (0, -3.97f + ((m_ninja.Floor - 1) * 2.0f), 0);

		m_ninja.Continue ();

		m_pauseTimer.SetActive (true);
		m_pauseTimer.GetComponent<PauseTimer> ().StartTimer ();
	}
	public void InitFloor()
	{
		m_floor.transform.localPosition = m_floorOriginPosition;
	}
	///****************************
	///* PopUp
	///****************************
	public void OnPopUpPauseHome()
	{
	}
	/// <summary>
	/// Quits the app through SystemManager.
	/// </summary>
	public void OnPopUpExitYes()
	{
		TMonoSingleton<SystemManager>.Instance.Quit();
	}
	/// <summary>
	/// Does not call SystemManager.Resume itself; it hands over to PauseTimer.StartTimer.
	/// </summary>
	public void OnPopupPauseResume()
	{
		ClosePopUpPause();

		m_pauseTimer.SetActive (true);
		m_pauseTimer.GetComponent<PauseTimer> ().StartTimer ();
	}
	/// <summary>
	/// SystemManager.Resume runs before m_ninja.Dying and the result exit, so those run with the
	/// system no longer paused.
	/// </summary>
	public void OnPopUpPauseStop()
	{
		ClosePopUpPause();
		TMonoSingleton<SystemManager>.Instance.Resume();
		m_ninja.Dying();
		m_uiResult.GetComponent<UIResult>().OnClickExitButton();
	}
	/// <summary>
	/// Returns early only when a run is active and the shop is open on top of it. It then shows the
	/// banner, pauses, hides the pause timer so a countdown that is already running stops, and
	/// turns off touch.
	/// </summary>
	public void OpenPopUpPause()
	{
		// 상점이 열려있으면 일시정지 팝업을 열지 않는다. 
		if (m_gameLayer.activeSelf == true && m_uiShop.activeSelf == true)
		{
			return;
		}



		TMonoSingleton<SPASAdManager>.Instance.ShowAdMobMiddleBanner();

		m_popUpPause.SetActive (true);
		TMonoSingleton<SystemManager>.Instance.Pause();

        m_pauseTimer.SetActive(false);
		TMonoSingleton<TouchManager>.Instance.isTouchEnabled = false;
	}
	/// <summary>
	/// Closing alone neither resumes the system nor turns touch back on; each caller decides what
	/// comes next.
	/// </summary>
	public void ClosePopUpPause()
	{
		m_popUpPause.SetActive (false);

		TMonoSingleton<SPASAdManager>.Instance.HideAdMobMiddleBanner();
	}
	/// <summary>
	/// Pauses the system under the exit popup; ClosePopUpExit resumes it.
	/// </summary>
	public void OpenPopUpExit()
	{
		TMonoSingleton<SPASAdManager>.Instance.ShowAdMobMiddleBanner();
		m_popUpExit.SetActive (true);

		TMonoSingleton<SystemManager>.Instance.Pause();
	
	
	}
	public void ClosePopUpExit()
	{
		TMonoSingleton<SystemManager>.Instance.Resume();

		m_popUpExit.SetActive (false);
		TMonoSingleton<SPASAdManager>.Instance.HideAdMobMiddleBanner();
	}

	/// <summary>
	/// Checks panels in a fixed priority order and closes only the first open one it finds: shop,
	/// buy popup, ninja shop, how-to, pause, exit, option, result, a running game, gift, reward.
	/// Example: during a run with the pause popup open, back resumes the game rather than opening a
	/// second pause. When nothing is open on the title screen, it opens the exit popup.
	/// </summary>
	public void OnBackPressedCallback()
	{
		if (m_uiShop.activeSelf) {
			m_uiShop.SetActive (false);

			if (m_gameLayer.activeSelf == false) {
				m_uiBottom.GetComponent<UITweener> ().PlayForward ();
				m_btStart.SetActive (true);
			}

			m_isOnShop = false;
		} 
        else if(m_popUpBuy.activeSelf == true)
        {
            m_popUpBuy.SetActive(false);
        }
		else if(m_uiShopNinja.activeSelf == true)
		{
			m_uiShopNinja.SetActive (false);
			m_uiBottom.GetComponent<UITweener> ().PlayForward ();
			m_btStart.SetActive (true);

			m_isOnShopNinja = false;
		}

		else if(m_uiHowToPlay.activeSelf == true)
		{
			m_uiHowToPlay.SetActive (false);
		}

		else if (m_popUpPause.activeSelf) {
			OnPopupPauseResume ();
		} else if (m_popUpExit.activeSelf) {
			ClosePopUpExit ();
		} else if (m_popUpOption.activeSelf == true) {
			OnClickBtCloseOption ();
		} else if (m_uiResult.activeSelf == true) {
			m_uiResult.GetComponent<UIResult> ().OnClickExitButton ();
		} else if (m_gameLayer.activeSelf) {
			OpenPopUpPause ();
		} else if (m_uiGift.activeSelf) {
			m_uiGift.GetComponent<UIGift> ().OnClickBackBtn ();
		} else if (m_uiReward.activeSelf) {
			m_uiReward.SetActive (false);
		}
		else {
			OpenPopUpExit ();
		}
	}


	/// <summary>
	/// Acts only during a run that is not in the continue state. An open exit popup is swapped for
	/// the pause popup, and the pause popup is never opened twice.
	/// </summary>
	public void OnApplicationPauseCallback()
	{
		if (m_gameLayer.activeSelf)
		{

			if (GameManager.Instance.IsContinue == true)
			{
				return;
			}


			if (m_popUpExit.activeSelf == true)
			{
				ClosePopUpExit();

				OpenPopUpPause();
			}
			else if (!m_popUpPause.activeSelf)
			{
				OpenPopUpPause();
			}
		}
	}

	void OnApplicationPause(bool pause)
	{
	}

	public void OnApplicationResumeCallback()
	{
	}

	public void OnClickCloseHowToPlay()
	{
		m_uiHowToPlay.SetActive (false);
	}


	///****************************
	///* UI OPTION
	///****************************
	public void OnClickBtHowToPlay()
	{
		m_uiHowToPlay.SetActive (true);
	}
	public void OnClickBtOption()
	{
		m_popUpOption.SetActive (true);

		UpdateOption ();
	}
	public void OnClickBtCloseOption()
	{
		m_popUpOption.SetActive (false);

	   UpdateMainProperty(true);
	}
	public void OnClickBtSound()
	{
		TMonoSingleton<OptionManager>.Instance.ToggleSound();

		UpdateOption ();
	}
    public void OnClickBtRestorePurchases()
	{
	}
	/// <summary>
	/// Shows "option_sound" while sound is disabled and "option_soundoff" while it is enabled.
	/// </summary>
	public void UpdateOption()
	{
		m_popUpOption.transform.Find ("BtSound").Find ("Label").gameObject.GetComponent<UILabel> ().text = (!TMonoSingleton<OptionManager>.Instance.SoundEnable ? StringBagStorage.Instance.GetString ("option_sound") : StringBagStorage.Instance.GetString ("option_soundoff"));
	}


	///****************************
	///* UI MAIN
	///****************************
	public void UpdateMainProperty(bool onlyLabel = false)
	{
        if (!onlyLabel)
        {
            m_mainCoin.text = TMonoSingleton<UserManager>.Instance.Choco.ToString();
            m_mainBestScore.text = TMonoSingleton<UserManager>.Instance.BestScore.ToString();
            m_mainScore.text = m_ninja.Score.ToString();
            m_mainRank.text = (TMonoSingleton<UserManager>.Instance.Rank == 0 ? string.Empty : TMonoSingleton<UserManager>.Instance.Rank.ToString());



        }

        if (PlayerPrefs.HasKey("LastDailyGiftTime"))
        {

            m_lastDailyGiftTime = Utility.ConvertFromUnixTimestamp(PlayerPrefs.GetInt("LastDailyGiftTime"));
            if (m_lastDailyGiftTime.AddHours(24) <= DateTime.UtcNow)
            {
                isGiftGet = true;
            }
            else
            {
                isGiftGet = false;
            }

            // Awake calls this before Start assigns GiftTimeLabel, so the label is looked up here
            // when it is still null.
            if (GiftTimeLabel == null)
            {
                GiftTimeLabel = GameObject.Find("BtGiftBox").transform.Find("LabelTime").GetComponent<UILabel>();
            }

            if (isGiftGet)
            {
                GiftTimeLabel.text = StringBagStorage.Instance.GetString("main_gift");
                // Clears the gift panel's coin text while the gift can be claimed.
                m_uiGift.GetComponent<UIGift>().GiftCoin.text = string.Empty;
            }
            else
            {

                TimeSpan time = CalGiftTime();
                GiftTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
            }
            
            
        }
        else
        {
            if (GiftTimeLabel == null)
            {
                GiftTimeLabel = GameObject.Find("BtGiftBox").transform.Find("LabelTime").GetComponent<UILabel>();
            }
            GiftTimeLabel.text = StringBagStorage.Instance.GetString("main_gift"); ;
        }

     
    }

   

    /// <summary>
    /// Set by OpenBuyPopup and invoked when the buy popup's yes button is pressed; each new
    /// OpenBuyPopup call replaces it.
    /// </summary>
    System.Action ninjaBuy;

    public void OpenBuyPopup(System.Action buy)
    {
        m_popUpBuy.SetActive(true);
        ninjaBuy = buy; 
    }

    public void OnClickBuyPopupYes()
    {
        m_popUpBuy.SetActive(false);
        ninjaBuy.Invoke();
    }
    public void OnClickBuyPopupNo()
    {
        m_popUpBuy.SetActive(false);
    }
    public UIPopupList m_popupList;

    /// <summary>
    /// Works only while the popup list is open, so value changes made while it is closed do not
    /// switch the language.
    /// </summary>
    public void OnLanguageValueChange()
    {
        if(m_popupList.isOpen == true)
        {
            StringBagStorage.Instance.ChangeLanguage(GetLanguage(m_popupList.value), true, true);
            UpdateOption();
        }
    }

    /// <summary>
    /// Maps the popup list's display names to SupportLanguage; any unmatched string falls back to
    /// English.
    /// </summary>
    private SupportLanguage GetLanguage(string str)
    {

        SupportLanguage lang = SupportLanguage.kEnglish;
        switch(str)
        {
            case "English":
                lang = SupportLanguage.kEnglish;
                break;
            case "한국어":
                lang = SupportLanguage.kKorean;
                break;
            case "French":
                lang = SupportLanguage.kFrench;
                break;
            case "español":
                lang = SupportLanguage.kSpanish;
                break;
            case "português":
                lang = SupportLanguage.kPortuguese;
                break;
            case "简体中文":
                lang = SupportLanguage.kChineseCn;
                break;
            case "日本語":
                lang = SupportLanguage.kJapanese;
                break;
            case "русский":
                lang = SupportLanguage.kRussian;
                break;
            default:
                lang = SupportLanguage.kEnglish;
                break;

        }

        return lang;

    }

    public GameObject m_objNotReady;

    /// <summary>
    /// Sets the label text, then tweens its alpha from 1 to 0 over 0.7 seconds, so the message
    /// fades out.
    /// </summary>
    public void NotReadyAD()
    {
        m_objNotReady.GetComponent<UILabel>().text = "Not Ready AD";
        var tween = TweenAlpha.Begin(m_objNotReady,0.7f,1f);
        tween.from = 1f;
        tween.to = 0f;



    }

    /// <summary>
    /// Grants 30 coins for each earned reward video, but only while the gift panel is closed. The
    /// flag is then cleared so the same reward is not paid twice.
    /// </summary>
    void ApplyRewardVideoCoin()
    {
        if(TMonoSingleton<SPASAdManager>.Instance.isRewardVideoGet && !(m_uiGift.activeSelf))
       {
            TMonoSingleton<UserManager>.Instance.IncreaseCoin(30);
            TMonoSingleton<SPASAdManager>.Instance.isRewardVideoGet = false;
       }
  }
}
