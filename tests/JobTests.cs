/*
 * Drives the menu scene the way the host does: the constructor wipes the saved prefs, clears
 * static flags and time scale, reloads the scene and runs its first frame. Each test then clicks
 * with SendMessage, steps time in whole frames with Wait, and checks shown objects, labels, bar
 * fills, saved prefs or, through Printed, console lines. Prefs, objects and time are static, so
 * tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in keeps static state (saved prefs, objects, time): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of ../shared/JOBS.md, through the menu scene as the start loads it.</summary>
public class JobTests
{
    const float Frame = MenuScene.Frame;

    /// <summary>Each test is a first launch on a fresh save: the scene loaded and its first frame run.</summary>
    public JobTests()
    {
        // DeleteAll empties the prefs file too, so the first frame finds no saved keys.
        PlayerPrefs.DeleteAll();
        // Unload keeps static fields, so flags and a buy-sound request from an earlier test are
        // cleared here, and a paused time scale restored.
        GameplayController.MissionComplete = GameplayController.GameOverTrigger = false;
        MainUtill.PlayBuySound = false;
        Time.timeScale = 1;
        MenuScene.Load();
        // This frame runs Start of every active script before the test acts.
        Engine.RunFrame(Frame);
    }

    static GameObject Find(string name) => MenuScene.Find(name);

    /// <summary>
    /// An unknown argument name passes null. SendMessage reaches hidden objects, so a test can
    /// click Selection before it is shown.
    /// </summary>
    static void Click(string name, string method, string argument = null) => Find(name).SendMessage(method, argument == null ? null : Find(argument));

    static void Wait(float seconds) => MenuScene.Wait(seconds);

    static bool Shown(string name) => Find(name).activeSelf;

    static string Label(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Same order as Stats gives the targets: Speed, Acceleration, Hand, Power.
    /// </summary>
    static float[] Fills() => new[] { "Speed", "Acceleration", "Hand", "Power" }.Select(bar => Find(bar).GetComponent<Image>().fillAmount).ToArray();

    static float[] Stats(int bus)
    {
        var picker = Find("Selection").GetComponent<VehicalSelection>();
        // One column of the four stat rows, e.g. Stats(1) is {0.45, 0.4, 0.75, 0.5}.
        return new[] { picker.SpeedArr, picker.ACCArr, picker.HandArr, picker.PowerArr }.Select(stats => stats[bus]).ToArray();
    }

    /// <summary>What the host printed meanwhile, a line each.</summary>
    static string[] Printed(Action action)
    {
        var (printed, console) = (new StringWriter(), Console.Out);
        Console.SetOut(printed);
        // The finally restores the console even when the action throws.
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>The click shows the black screen and the panel at once, and hides the clicked one a tenth of a second later.</summary>
    static void AssertSwitches(string panel, string method, string shownPanel)
    {
        Click(panel, method);
        Assert.True(Shown("BlackScreen"));
        Assert.True(Shown(shownPanel));
        // 0.05 s is 3 frames, before the hide; 0.1 s more makes 9 frames, 0.15 s, after it.
        Wait(0.05f);
        Assert.True(Shown(panel));
        Wait(0.1f);
        Assert.False(Shown(panel));
    }

    static void OpenPicker()
    {
        Click("Menu", "OnClickNext");
        // 12 frames, past the tenth of a second after which Menu is hidden.
        Wait(0.2f);
    }

    [Fact]
    public void Job1_FirstLaunchWritesDefaultsAndALaterLaunchKeepsThemButV0L()
    {
        // A first launch leaves each of these keys saved at 0, and V0L at 1.
        foreach (var key in new[] { "Control", "Sound", "VS", "MS", "ML", "V1L", "V2L", "V3L", "V4L", "V5L", "V6L", "V7L", "V8L", "Mission", "PlayerCoins" })
        {
            Assert.True(PlayerPrefs.HasKey(key), key);
            Assert.Equal(0, PlayerPrefs.GetInt(key));
        }
        Assert.Equal(1, PlayerPrefs.GetInt("V0L"));

        PlayerPrefs.SetInt("PlayerCoins", 700);
        PlayerPrefs.SetInt("V3L", 1);
        PlayerPrefs.SetInt("V0L", 0);
        // Reloading without DeleteAll is a later launch on the same prefs: coins and V3L survive,
        // but V0L is set back to 1.
        MenuScene.Load();
        Engine.RunFrame(Frame);
        Assert.Equal(700, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("V3L"));
        Assert.Equal(1, PlayerPrefs.GetInt("V0L"));
    }

    [Fact]
    public void Job5_BackShowsTheBackPanelAndHidesTheCurrentOneAfterATenthOfASecond()
    {
        Click("Selection", "OnClickNext");
        // Selection's Next shows Levels; 0.3 s lets that switch finish before Back is checked.
        Wait(0.3f);
        AssertSwitches("Levels", "OnClickBack", "Selection");
    }

    [Fact]
    public void Job2_AClickPlaysTheClickAndOneBuyRequestPlaysTheBuySoundOnceOnTheNextFrame()
    {
        var source = Find("MenuManager").GetComponent<AudioSource>();
        Click("MenuManager", "OnBtnClickSound");
        Assert.Equal("click", source.clip.name);
        Assert.True(source.isPlaying);

        MainUtill.PlayBuySound = true;
        // The request alone leaves the clip as it was; over the next six frames the buy sound
        // plays exactly once, not once per frame.
        Assert.Equal("click", source.clip.name);
        var played = Printed(() => Wait(0.1f));
        Assert.Equal("buy", source.clip.name);
        Assert.Single(played, line => line == "plays buy");
    }

    [Fact]
    public void Job3_MenuShowsItsPanelsShowsAndHidesAnyObjectAndYesQuits()
    {
        Click("MenuManager", "OnClickSetting");
        Assert.True(Shown("Setting"));
        Click("MenuManager", "OnClickExit");
        Assert.True(Shown("Exit"));
        Click("MenuManager", "DisableGameObject", "Setting");
        Assert.False(Shown("Setting"));
        Click("MenuManager", "EnableGameObject", "Bus5");
        Assert.True(Shown("Bus5"));
        Assert.False(Engine.QuitRequested);
        Click("MenuManager", "OnClickYes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Job4_MoreGamesAndRateUsEachOpenTheirOwnAddressFromBothScripts()
    {
        var opened = Printed(() =>
        {
            foreach (var name in new[] { "MenuManager", "Menu" })
            {
                Click(name, "OnClickMoreGames");
                Click(name, "OnClickRatesUs");
            }
        });
        // Four lines in click order, MenuManager's pair then Menu's: matching pairs mean both
        // scripts open the same two addresses, and those two differ.
        Assert.Equal(4, opened.Length);
        Assert.All(opened, line => Assert.StartsWith("OpenURL ", line));
        Assert.NotEqual(opened[0], opened[1]);
        Assert.Equal(opened[0], opened[2]);
        Assert.Equal(opened[1], opened[3]);
    }

    [Fact]
    public void Job5_AnEnabledPanelFadesOutItsBlackScreenAndNextSettingAndExitShowTheirPanels()
    {
        var blackScreen = Find("BlackScreen").GetComponent<Image>();
        // A tenth of a second in, the black screen is still shown but neither opaque nor clear.
        Wait(0.1f);
        Assert.True(Shown("BlackScreen"));
        Assert.InRange(blackScreen.color.a, 0.01f, 0.99f);
        Wait(0.2f);
        Assert.False(Shown("BlackScreen"));
        Assert.Equal(0, blackScreen.color.a);

        AssertSwitches("Menu", "OnClickNext", "Selection");

        Click("Menu", "OnSetting");
        Assert.True(Shown("Setting"));
        Click("Menu", "OnBackSetting");
        Assert.False(Shown("Setting"));
        Click("Menu", "OnClickExit");
        Assert.True(Shown("Exit"));
    }

    [Fact]
    public void Job5_APanelEnabledWhileTheGameIsPausedStillHidesItsBlackScreen()
    {
        // At scale 0 RunFrame advances neither Time.time nor tweens, so Invokes and fades would
        // stall; the click is checked to restore scale 1.
        Time.timeScale = 0;
        Click("Selection", "OnClickNext");
        Assert.Equal(1, Time.timeScale);
        Wait(0.3f);
        Assert.False(Shown("BlackScreen"));
    }

    [Fact]
    public void Job6_RightShowsOnlyTheNextBusWithItsLockAndPrice()
    {
        OpenPicker();
        Click("Selection", "OnClickRight");
        Assert.Equal(new[] { "Bus1" }, Enumerable.Range(0, 8).Select(n => "Bus" + n).Where(Shown));
        Assert.True(Shown("Lock"));
        Assert.True(Shown("UnlockBtn"));
        Assert.Equal("500", Label("Price"));
    }

    [Fact]
    public void Job6_BrowsingStopsAtBus0AndBus7AndShowsEachBusSavedLock()
    {
        // Saved as unlocked before the picker opens, so Bus7 shows no Lock.
        PlayerPrefs.SetInt("V7L", 1);
        OpenPicker();
        Click("Selection", "OnClickLeft");
        Assert.True(Shown("Bus0"));
        Assert.False(Shown("Lock"));
        Assert.Equal("0", Label("Price"));

        // Eight Rights would pass index 7; browsing stops at Bus7.
        for (var i = 0; i < 8; i++) Click("Selection", "OnClickRight");
        Assert.True(Shown("Bus7"));
        Assert.False(Shown("Lock"));
        Assert.Equal("5000", Label("Price"));
        Click("Selection", "OnClickLeft");
        Assert.True(Shown("Bus6"));
        Assert.False(Shown("Bus7"));
        Assert.True(Shown("Lock"));
    }

    [Fact]
    public void Job6_StatBarsStepTowardTheBusAndSettleFromAboveAndBelowWithoutSwinging()
    {
        OpenPicker();
        // Two seconds let the bars settle on Bus0's stats before the switch.
        Wait(2);
        Click("Selection", "OnClickRight");
        // Bus1's Hand is lower (0.75 < 0.8) and Power higher (0.5 > 0.35), so one bar must fall
        // and one rise.
        Assert.True(Stats(1)[2] < Stats(0)[2] && Stats(1)[3] > Stats(0)[3], "Hand comes down and Power goes up");
        var before = Fills();
        Engine.RunFrame(Frame);
        // Zip gives (before, after, target): each bar moves 0.01 in one frame toward its target,
        // e.g. Hand from about 0.8 to 0.79, to four decimals.
        Assert.All(before.Zip(Fills(), Stats(1)), bar => Assert.Equal(Math.Sign(bar.Third - bar.First) * 0.01f, bar.Second - bar.First, 4));
        Wait(2);
        var settled = Fills();
        Assert.All(settled.Zip(Stats(1)), bar => Assert.InRange(bar.First, bar.Second - 0.016f, bar.Second + 0.016f));
        Engine.RunFrame(Frame);
        // One more frame leaves every fill unchanged, so a settled bar does not swing past its
        // target.
        Assert.Equal(settled, Fills());
    }

    [Fact]
    public void Job7_ExactlyThePriceBuysTheBusAndOneCoinLessShowsTheInsufficientPanel()
    {
        // Bus1 costs exactly 500, so buying it leaves 0 coins.
        PlayerPrefs.SetInt("PlayerCoins", 500);
        OpenPicker();
        Assert.Equal("500", Label("Coins"));
        Click("Selection", "OnClickRight");
        Click("Selection", "OnclickBuy");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("V1L"));
        Assert.Equal("0", Label("Coins"));
        Assert.False(Shown("Lock"));
        Assert.False(Shown("UnlockBtn"));
        Assert.True(MainUtill.PlayBuySound);

        // Bus2 costs 1000, one more than 999, so coins and V2L stay unchanged.
        PlayerPrefs.SetInt("PlayerCoins", 999);
        Click("Selection", "OnClickRight");
        Click("Selection", "OnclickBuy");
        Assert.True(Shown("Insufficient"));
        Assert.Equal(999, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("V2L"));
        Assert.True(Shown("Lock"));
        Click("Selection", "onClickBackIn");
        Assert.False(Shown("Insufficient"));
    }

    [Fact]
    public void Job8_NextSavesTheShownBusAndBothBacksReturnToTheMenu()
    {
        OpenPicker();
        Click("Selection", "OnClickBack");
        Assert.True(Shown("Menu"));
        Assert.False(Shown("Selection"));

        OpenPicker();
        Click("Selection", "OnClickRight");
        Click("Selection", "OnClickRight");
        Click("Selection", "OnClickNext");
        // Two Rights from Bus0 leave Bus2 shown, saved as 2.
        Assert.Equal(2, PlayerPrefs.GetInt("VS"));
        Assert.False(Shown("Selection"));
        Assert.True(Shown("Levels"));
        Click("Selection", "levelOnClickBack");
        Assert.False(Shown("Levels"));
        Assert.True(Shown("Menu"));
    }

    [Fact]
    public void Job9_MissionAndFinishTriggersSetTheirFlagsAndOtherTagsChangeNothing()
    {
        // The object reaches OnTriggerEnter as its Collider; the untagged Pickup changes nothing.
        Click("Bus", "OnTriggerEnter", "Pickup");
        Assert.True(Shown("Pickup"));
        Assert.False(GameplayController.MissionComplete || GameplayController.GameOverTrigger);

        // Each trigger hides itself and sets only its own flag.
        Click("Bus", "OnTriggerEnter", "Checkpoint");
        Assert.False(Shown("Checkpoint"));
        Assert.True(GameplayController.MissionComplete);
        Assert.False(GameplayController.GameOverTrigger);
        Click("Bus", "OnTriggerEnter", "FinishLine");
        Assert.False(Shown("FinishLine"));
        Assert.True(GameplayController.GameOverTrigger);
    }

    [Fact]
    public void Job10_ThePickupTurns25DegreesASecondAboutX()
    {
        // 60 frames plus the constructor's frame make 61, so the expected turn is 25·61/60 ≈
        // 25.42°.
        Wait(1);
        var turn = Find("Pickup").transform.localRotation;
        // 2·atan2(x, w) is the angle of a turn about x; for such a turn y and z are 0, so their
        // sum must be 0.
        Assert.Equal(25f * 61 / 60, 2 * Math.Atan2(turn.X, turn.W) * 180 / Math.PI, 2);
        Assert.Equal(0, turn.Y + turn.Z, 5);
    }

    [Fact]
    public void Job11_TheRewardedVideoButtonAsksForAVideoAndPrintsTheResult()
    {
        Assert.Equal("Show Rewarded Video", Label("RewardedVideoButton"));
        // The ad call answers false without a video, and the button prints that result.
        Assert.Contains("rewarded video success ? ===> False", Printed(() => Click("RewardedVideoButton", "OnClicked")));
    }
}
