/*
 * Plays the game's jobs end to end. Each fact starts from the launch that GameTest's constructor
 * makes with cleared PlayerPrefs. It drives the scene with typed commands through Play, StartRun
 * and Climb, and reads the results from the text `show` prints (through IsOpen and Label), from
 * captured console output, from PlayerPrefs, and from live components and singletons. Calling
 * Launch again mid-fact checks what survives a restart, since Launch keeps PlayerPrefs. The PList
 * fact loads files directly and does not use the scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using PelbeLor;
using PelbeLor.Library.Unity;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job of the game, played through the example host's scene.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void LaunchShowsTitleAndHowToOnceSignsInAndSetsUpAds()
    {
        // This screen comes from the constructor's launch plus two frames. IsOpen looks only at
        // the first line of the screen and ignores a "(...)" suffix after a panel name.
        string screen = Host.Show();
        Assert.True(IsOpen(screen, "UITitle") && IsOpen(screen, "UIStart") && IsOpen(screen, "UIBottom"));
        Assert.True(IsOpen(screen, "UIHowTo"));
        Assert.Equal("0", Label(screen, "UIStart/BtChoco/LabelChoco"));
        Assert.Equal("0", Label(screen, "UIStart/Labels/LabelBestScoreNum"));
        // An empty string, not null, means the rank label exists but is blank, since no score has
        // been reported yet.
        Assert.Equal(string.Empty, Label(screen, "UIStart/Labels/LabelRankNum"));
        // With no saved claim time, the daily gift is due at once.
        Assert.Equal("READY", Label(screen, "UIBottom/BtGiftBox/LabelTime"));
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("BannerView ADMOB_BOTTOM_BANNER_UNIT_ID SmartBanner Bottom LoadAd", Output);

        // A second launch keeps PlayerPrefs, so the how-to panel shown on the first launch stays
        // closed.
        Launch();
        Assert.False(IsOpen(Host.Show(), "UIHowTo"));
    }

    [Fact]
    public void RunBuildsWallsCountsFloorsAndCombosAndMovesWallsUp()
    {
        // StartRun clicks OnPlay and then runs 120 frames, so all ten walls exist before any
        // check.
        string screen = StartRun();
        Assert.False(IsOpen(screen, "UIStart"));
        Assert.Equal(10, Object.FindObjectsOfType<Wall>().Length);
        // The trailing space is the label prefix followed by an empty rank.
        Assert.Equal("RANK ", Label(screen, "UIInGame/Rank"));
        Assert.Equal("BEST 0", Label(screen, "UIInGame/Best"));
        Assert.Equal("0", Label(screen, "UIInGame/CurrentFloor"));

        Play("tap BtJump");
        Assert.Equal(Ninja.State.kJumping, Ninja.CurrentState);
        // A second tap while still jumping already raises the floor count from 0 to 1. The
        // ScoreZone trigger then makes it 2, and landing plus two frames returns the ninja to
        // idle.
        screen = Play("tap BtJump");
        Assert.Equal("1", Label(screen, "UIInGame/CurrentFloor"));
        screen = Play("trigger Ninja ScoreZone", "land", "frames 2");
        Assert.Equal("2", Label(screen, "UIInGame/CurrentFloor"));
        Assert.Equal(Ninja.State.kIdle, Ninja.CurrentState);

        float cloudX = GameObject.Find("Cloud").transform.position.x;
        float top = highestWall();
        // Each climbed floor is a tap, a ScoreZone trigger, a landing and two frames. After four
        // of them, the top wall's y must be higher and the cloud's x lower.
        Climb(4);
        Assert.True(highestWall() > top);
        Assert.True(GameObject.Find("Cloud").transform.position.x < cloudX);
    }

    [Fact]
    public void JewelAddsChocoAndNinjaWoodAddsFollowerThatReplaysTheLead()
    {
        UserManager.Instance.IncreaseCoin(15);
        // Ninja 02 costs 15, so this spends all 15 choco. A second owned ninja is what lets
        // NinjaWood drop (see RuleTests), so the run can gain a follower.
        UserManager.Instance.BuyNinja(2);
        StartRun();

        int choco = 0;
        int floors = 0;
        HashSet<GameObject> taken = new HashSet<GameObject>();
        // Climbs at most 40 floors, stopping once some jewel choco is collected and a follower
        // exists. The increment runs after every Climb, so floors ends equal to the number of
        // floors climbed.
        for (; floors < 40 && (choco == 0 || Ninja.FollowerCount == 0); ++floors)
        {
            Climb(1);
            GameObject item = Host.Find("Item");
            // The set keeps an item that is still in the scene on the next floor from being
            // triggered twice. Host.Find gives null when no item is present.
            if (item != null && taken.Add(item))
            {
                Play("trigger Item Ninja");
                if (item.GetComponent<Jewel>() != null)
                {
                    // Only jewels carry a coin value; a NinjaWood item has no Jewel component and
                    // adds nothing here.
                    choco += item.GetComponent<Jewel>().coin;
                }
            }
        }
        Assert.Equal(1, Ninja.FollowerCount);
        Assert.True(choco > 0);

        FollowerNinja follower = Object.FindObjectOfType<FollowerNinja>();
        Assert.Equal("Ninja_02", follower.GetComponent<Animator>().runtimeAnimatorController.name);
        List<float> leadX = new List<float>();
        for (int frame = 0; frame < 10; ++frame)
        {
            Host.Frames(1);
            leadX.Add(Ninja.transform.position.x);
        }
        // With ten samples, index Count - 7 is 3, the lead's x six frames before the last one. So
        // the follower replays the lead's path six frames behind.
        Assert.Equal(leadX[leadX.Count - 7], follower.transform.position.x);

        // The run's choco is saved, and the follower is worth 10 points.
        Play("trigger Ninja Deadline", "click UIResult OnClickExitButton");
        // The 15 starting choco were all spent on ninja 02, so the saved total equals only what
        // this run collected.
        Assert.Equal(choco, UserManager.Instance.Choco);
        Assert.Equal(floors + 10, UserManager.Instance.BestScore);
    }

    [Fact]
    public void ContinuePutsTheNinjaBackOnItsWallAndResumesAfterACountdown()
    {
        StartRun();
        // One climbed floor makes the score 1.
        Climb(1);
        string screen = Play("trigger Ninja Deadline");
        // GameLayer stays open because the run is not over while a continue is offered.
        Assert.True(IsOpen(screen, "UIResult") && IsOpen(screen, "GameLayer"));
        Assert.Equal("1", Label(screen, "UIResult/Score"));
        Assert.NotNull(GameObject.Find("BtContinue"));

        screen = Play("click GameScene OnResultContinue", "frames 1");
        Assert.False(IsOpen(screen, "UIResult"));
        // One frame after the continue, the countdown shows 3 and the ninja stands at y -1.5.
        Assert.Equal("3", Label(screen, "PauseTimer/Label"));
        Assert.Equal(-1.5f, Ninja.transform.position.y);
        Assert.Equal(Ninja.State.kIdle, Ninja.CurrentState);

        screen = Play("frames 200");
        Assert.False(IsOpen(screen, "PauseTimer"));
        Assert.True(TMonoSingleton<TouchManager>.Instance.isTouchEnabled);
        // The floor count carries over from before the hit, so the next jump and ScoreZone give 2.
        Assert.Equal("2", Label(Play("tap BtJump", "trigger Ninja ScoreZone"), "UIInGame/CurrentFloor"));
    }

    [Fact]
    public void GameOverScoresSavesReportsAndBringsTheTitleBack()
    {
        StartRun();
        // As in the run fact, a double tap, a ScoreZone trigger and a landing give a score of 2.
        // The Climb below makes it 3.
        Play("tap BtJump", "tap BtJump", "trigger Ninja ScoreZone", "land", "frames 2");
        Climb(1);

        // The first hit offers a continue; declining it ends the run with the final result.
        string screen = Play("trigger Ninja Deadline");
        Assert.NotNull(GameObject.Find("BtContinue"));
        // Declining the continue turns the result into the final one: the continue button is gone
        // and GameLayer closes.
        screen = Play("click UIResult OnClickExitButton");
        Assert.Null(GameObject.Find("BtContinue"));
        Assert.Equal("3", Label(screen, "UIResult/Score"));
        // NewBest shows because the stored best was 0 before this run.
        Assert.NotNull(GameObject.Find("NewBest"));
        Assert.False(IsOpen(screen, "GameLayer"));
        Assert.Equal(3, PlayerPrefs.GetInt("BestScore"));
        // The saved best floor is 2 while the best score is 3; the fact checks both values as
        // stored.
        Assert.Equal(2, PlayerPrefs.GetInt("BestFloor"));

        Play("click GameScene OnBtLeaderCallback");
        // The console output shows each leaderboard ID with the value reported to it.
        Assert.Contains("LEADERBOARD_BEST_SCORE_ID 3", Output);
        Assert.Contains("LEADERBOARD_HIGHEST_FLOOR_ID 2", Output);

        // The ninja reaching the floor brings back the start panel and plays the title's Reverse
        // animation.
        screen = Play("trigger Ninja Floor");
        Assert.True(IsOpen(screen, "UIStart"));
        Assert.Contains("UITitle(Reverse)", screen);
        Assert.Equal(Ninja.State.kIdle, Ninja.CurrentState);

        // A final result closes, and the title shows what was saved.
        screen = Play("click UIResult OnClickExitButton");
        Assert.False(IsOpen(screen, "UIResult"));
        Assert.Equal("3", Label(screen, "UIStart/Labels/LabelBestScoreNum"));
        Assert.Equal("1", Label(screen, "UIStart/Labels/LabelRankNum"));
    }

    [Fact]
    public void PauseFromButtonOsAndBackKeyResumesAfterCountdownOrStops()
    {
        // Closes the how-to panel that the first launch opens before starting the run.
        Play("click GameScene OnClickCloseHowToPlay");
        StartRun();
        // The pause button's priority is above the jump's: the tap pauses and does not jump.
        string screen = Play("tap PauseButton");
        Assert.True(IsOpen(screen, "PopUpPause"));
        Assert.Equal(Ninja.State.kIdle, Ninja.CurrentState);
        // A paused run has a time scale of 0 and shows the middle banner.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("ADMOB_MIDDLE_BANNER_UNIT_ID MediumRectangle Center Show", Output);

        screen = Play("click GameScene OnPopupPauseResume", "frames 1");
        Assert.False(IsOpen(screen, "PopUpPause"));
        Assert.True(IsOpen(screen, "PauseTimer"));
        // After resuming, time stays stopped until the countdown ends; 200 frames are enough for
        // it to finish.
        Assert.Equal(0f, Time.timeScale);
        screen = Play("frames 200");
        Assert.False(IsOpen(screen, "PauseTimer"));
        Assert.Equal(1f, Time.timeScale);

        // The host's pause command, like the OS pausing the app, opens the same popup as the
        // button.
        Assert.True(IsOpen(Play("pause"), "PopUpPause"));
        // Escape while the popup is open resumes into the countdown, and escape during the
        // countdown pauses again.
        Assert.True(IsOpen(Play("key escape", "frames 15"), "PauseTimer"));
        Assert.True(IsOpen(Play("key escape"), "PopUpPause"));

        screen = Play("click GameScene OnPopUpPauseStop");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(IsOpen(screen, "GameLayer") || IsOpen(screen, "UIResult"));
        // Stopping restores normal time and leaves the ninja dying with no result shown. Its fall
        // to the floor then returns to the start panel.
        Assert.Equal(Ninja.State.kDying, Ninja.CurrentState);
        Assert.True(IsOpen(Play("trigger Ninja Floor"), "UIStart"));
    }

    [Fact]
    public void BackKeyClosesTheTopLayerThenOffersExit()
    {
        // A back-press callback that registers another one leaves the back key working.
        int presses = 0;
        VoidCallback counter = delegate { ++presses; };
        // The first escape calls this wrapper, which only registers counter. The three later
        // escapes call counter, so presses ends at 3.
        TMonoSingleton<SystemManager>.Instance.SetOnBackPressCallback(delegate { TMonoSingleton<SystemManager>.Instance.SetOnBackPressCallback(counter); });
        Play("click GameScene OnBtnShopNinja", "click GameScene OnClickBtOption");
        // Each escape is followed by 15 frames before the screen is read. The first closes the
        // ninja shop and leaves how-to and options open.
        string screen = Play("key escape", "frames 15");
        Assert.False(IsOpen(screen, "UIShopNinja"));
        Assert.True(IsOpen(screen, "UIHowTo") && IsOpen(screen, "PopUpOption"));
        screen = Play("key escape", "frames 15");
        Assert.False(IsOpen(screen, "UIHowTo"));
        screen = Play("key escape", "frames 15");
        Assert.False(IsOpen(screen, "PopUpOption") || IsOpen(screen, "PopUpExit"));

        screen = Play("key escape", "frames 15");
        Assert.True(IsOpen(screen, "PopUpExit"));
        Assert.Equal(3, presses);
        // The exit popup stops time, and closing it restores a time scale of 1.
        Assert.Equal(0f, Time.timeScale);
        screen = Play("click GameScene ClosePopUpExit");
        Assert.False(IsOpen(screen, "PopUpExit"));
        Assert.Equal(1f, Time.timeScale);

        Play("key escape", "frames 15");
        // This expects Execute to return false for the yes click on the exit popup.
        Assert.False(Host.Execute("click GameScene OnPopUpExitYes"));
    }

    [Fact]
    public void CoinShopOpensFromTheTitleAndItsBackButtonClosesIt()
    {
        string screen = Play("click GameScene OnBtnShopCoin");
        Assert.True(IsOpen(screen, "UIShop"));
        Assert.False(IsOpen(screen, "UIStart"));

        screen = Play("frames 1", "click BtBack");
        // The shop's back button closes the shop rather than quitting, and the bottom panel plays
        // its Forward animation.
        Assert.False(EngineHost.IsQuit);
        Assert.False(IsOpen(screen, "UIShop"));
        Assert.True(IsOpen(screen, "UIStart"));
        Assert.Contains("UIBottom(Forward)", screen);
    }

    [Fact]
    public void NinjaShopBuysAnAffordableNinjaAndSelectsAnOwnedOne()
    {
        UserManager.Instance.IncreaseCoin(30);
        Play("frames 1");
        // After a frame with 30 choco, the Bubble object is shown. It is gone once the purchase
        // below is made.
        Assert.NotNull(GameObject.Find("Bubble"));

        string screen = Play("click GameScene OnBtnShopNinja", "frames 1");
        Assert.True(IsOpen(screen, "UIShopNinja"));
        Assert.Equal("x30", Label(screen, "UIShopNinja/LabelChoco"));
        // Label gives null when no such line is printed: ninja 01 is owned from the start and
        // shows no price.
        Assert.Null(Label(screen, "UIShopNinja/ShopNinja01/Price"));
        Assert.Equal("15", Label(screen, "UIShopNinja/ShopNinja02/Price"));
        Assert.Equal("2000", Label(screen, "UIShopNinja/ShopNinja40/Price"));

        // Ninja 03 costs 50 (see RuleTests), so with 30 choco no buy popup opens. Ninja 02 at 15
        // opens one.
        Assert.False(IsOpen(Play("click ShopNinja03"), "PopUpBuy"));
        Assert.True(IsOpen(Play("click ShopNinja02"), "PopUpBuy"));
        screen = Play("click GameScene OnClickBuyPopupYes", "frames 1");
        Assert.False(IsOpen(screen, "PopUpBuy"));
        // 30 - 15 leaves 15, and the bought ninja's price line is no longer printed.
        Assert.Equal("x15", Label(screen, "UIShopNinja/LabelChoco"));
        Assert.Null(Label(screen, "UIShopNinja/ShopNinja02/Price"));
        Assert.Null(GameObject.Find("Bubble"));

        // Clicking an owned ninja selects it and moves the Selected marker to it.
        screen = Play("click ShopNinja02");
        Assert.Contains("ninja: Ninja_02", screen);
        Assert.True(GameObject.Find("ShopNinja02").transform.Find("Selected").gameObject.activeSelf);
        Assert.False(GameObject.Find("ShopNinja01").transform.Find("Selected").gameObject.activeSelf);

        // After a relaunch, the selection, the remaining choco and the ownership are all kept.
        Launch();
        Assert.Contains("ninja: Ninja_02", Host.Show());
        Assert.Equal(15, UserManager.Instance.Choco);
        Assert.True(UserManager.Instance.IsHaveNinja(2));
    }

    [Fact]
    public void DailyGiftGivesChocoWhenDueAndCountsDown24Hours()
    {
        string screen = Play("click GameScene OnBtGiftBox");
        // The first claim after a fresh start gives 30 choco.
        Assert.Equal("30", Label(screen, "UIGift/GiftCoin"));
        Assert.Equal(30, UserManager.Instance.Choco);

        screen = Play("click UIGift OnClickBackBtn", "frames 1");
        Assert.False(IsOpen(screen, "UIGift"));
        Assert.Equal("30", Label(screen, "UIStart/BtChoco/LabelChoco"));
        // Just after a claim, the countdown reads 23:59 and some seconds.
        Assert.Matches("^23:59:[0-5][0-9]$", Label(screen, "UIBottom/BtGiftBox/LabelTime"));

        // Not due: opening again gives nothing.
        Play("click GameScene OnBtGiftBox", "click UIGift OnClickBackBtn");
        Assert.Equal(30, UserManager.Instance.Choco);

        // Due again 24 hours after the last claim.
        PlayerPrefs.SetInt("LastDailyGiftTime", PlayerPrefs.GetInt("LastDailyGiftTime") - 24 * 3600);
        Launch();
        Assert.Equal("READY", Label(Host.Show(), "UIBottom/BtGiftBox/LabelTime"));
        Play("click GameScene OnBtGiftBox");
        Assert.Equal(60, UserManager.Instance.Choco);
    }

    [Fact]
    public void RewardVideoGivesThirtyChocoAndTheAndroidCallIsCaught()
    {
        Assert.True(IsOpen(Play("click GameScene OnBtReward"), "UIReward"));
        Play("click GameScene OnBtnPlayVideo");
        Assert.Equal(30, UserManager.Instance.Choco);
        // The Android-only call prints a warning and raises no engine exception, which Dispose
        // would catch.
        Assert.Contains("Warning: AndroidJavaClass com.pmads.ADManager is only available on Android", Output);
    }

    [Fact]
    public void LeaderboardAndAchievementButtonsSignInFirstWhenNeeded()
    {
        // Launches without running frames, so sign-in has not finished when the buttons are
        // clicked.
        Host.Launch();
        Play("click GameScene OnBtLeaderCallback", "click GameScene OnBtAchivementCallback");
        Assert.DoesNotContain("Leaderboards:", Output);

        // One frame later the sign-in completes and both pending views print.
        Play("frames 1");
        Assert.Contains("Leaderboards:", Output);
        Assert.Contains("Achievements:", Output);
    }

    [Fact]
    public void OptionsToggleSoundChooseLanguageAndShowHowToPlay()
    {
        string screen = Play("click GameScene OnClickBtOption");
        // The label names the action: it reads SOUND OFF while sound is on, and clicking mutes the
        // volume to 0.
        Assert.Equal("SOUND OFF", Label(screen, "PopUpOption/BtSound/Label"));
        screen = Play("click GameScene OnClickBtSound");
        Assert.Equal("SOUND ON", Label(screen, "PopUpOption/BtSound/Label"));
        Assert.Equal(0f, AudioListener.volume);

        screen = Play("select Language 한국어");
        Assert.Equal("소리 켜기", Label(screen, "PopUpOption/BtSound/Label"));
        screen = Play("click GameScene OnClickBtCloseOption");
        Assert.False(IsOpen(screen, "PopUpOption"));
        Assert.Equal("받기", Label(screen, "UIBottom/BtGiftBox/LabelTime"));

        // Both choices are kept for the next launch.
        Launch();
        // The mute and the Korean choice both survive the relaunch: no jump sound prints and the
        // rank prefix is Korean.
        Assert.Equal(0f, AudioListener.volume);
        StartRun();
        Play("tap BtJump");
        Assert.DoesNotContain("sound: JumpSound", Output);
        Assert.Equal("순위 ", Label(Host.Show(), "UIInGame/Rank"));

        Assert.True(IsOpen(Play("click GameScene OnClickBtHowToPlay"), "UIHowTo"));
        Assert.False(IsOpen(Play("click GameScene OnClickCloseHowToPlay"), "UIHowTo"));
    }

    [Fact]
    public void AdManagerShowsBannersPacesInterstitialsRewardsVideosAndStopsForNoAds()
    {
        SPASAdManager ads = TMonoSingleton<SPASAdManager>.Instance;
        ads.ShowAdMobMiddleBanner();
        Assert.Contains("ADMOB_MIDDLE_BANNER_UNIT_ID MediumRectangle Center Show", Output);

        // Shown once enough requests came and more than 3 minutes passed; then paced again.
        for (int request = 0; request < 60; ++request)
        {
            ads.ShowAdMobInterstisial();
        }
        // Of 60 requests, exactly one interstitial is shown.
        Assert.Single(Regex.Matches(Output, "IronSource.showInterstitial"));
        Assert.Contains("OnAdmobIntertitialClosed event received.", Output);

        bool isClosed = false;
        ads.ShowAdmobRewardVideo(delegate { isClosed = true; });
        // The reward callback runs before ShowAdmobRewardVideo returns here, and the reward flag
        // is set.
        Assert.True(isClosed && ads.isRewardVideoGet);

        string screen = Play("click GameScene NotReadyAD");
        Assert.Equal("Not Ready AD", Label(screen, "NotReady"));
        TweenAlpha tween = GameObject.Find("NotReady").GetComponent<TweenAlpha>();
        Assert.Equal(1f, tween.from);
        // The not-ready label fades its alpha from 1 to 0.
        Assert.Equal(0f, tween.to);

        ads.OnNoAdsPurchase();
        Assert.False(ads.IsUseAdMob);
        Assert.Contains("ADMOB_BOTTOM_BANNER_UNIT_ID SmartBanner Bottom Hide", Output);
        int shown = Regex.Matches(Output, "Center Show").Count;
        ads.ShowAdMobMiddleBanner();
        // After the no-ads purchase, a middle banner request adds no new "Center Show" line.
        Assert.Equal(shown, Regex.Matches(Output, "Center Show").Count);
    }

    [Fact]
    public void PListLoadsEveryValueTypeFromAFileAReaderAndADocument()
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Data", "sample.plist");
        // On a device whose culture writes a comma for the decimal point, a real still loads.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes 0,5 for a decimal. The three loads run under it, and the old
        // culture is restored before the checks.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        PList[] lists = { new PList(file), new PList(XmlReader.Create(file)), new PList(XDocument.Load(file)) };
        CultureInfo.CurrentCulture = culture;
        foreach (PList list in lists)
        {
            Assert.Equal("ninja", list["name"]);
            Assert.Equal(15, list["floor"]);
            Assert.Equal(0, list["blank"]);
            Assert.Equal(0.5f, list["speed"]);
            Assert.Equal(true, list["owned"]);
            Assert.Equal(false, list["locked"]);
            // A nested dict loads as a PList and an array loads as a List<object> that can mix
            // types.
            Assert.Equal(15, ((PList)list["prices"])["ninja02"]);
            Assert.Equal(new List<object> { 1, "two" }, (List<object>)list["ids"]);
        }

        // A date element makes the constructor throw ArgumentException.
        Assert.Throws<ArgumentException>(() => new PList(XDocument.Parse("<plist><dict><key>day</key><date>2026-12-13</date></dict></plist>")));
    }

    private static float highestWall()
    {
        // Starts at float.MinValue, so with no walls the result is float.MinValue.
        float top = float.MinValue;
        foreach (Wall wall in Object.FindObjectsOfType<Wall>())
        {
            top = Math.Max(top, wall.transform.position.y);
        }
        return top;
    }
}
