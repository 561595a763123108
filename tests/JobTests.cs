using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in keeps static state (saved prefs, objects, time): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of ../shared/JOBS.md, through the menu scene as the start loads it.</summary>
public class JobTests
{
    const float Frame = 1 / 60f;

    /// <summary>Each test is a first launch on a fresh save: the scene loaded and its first frame run.</summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        GameplayController.MissionComplete = GameplayController.GameOverTrigger = false;
        MainUtill.PlayBuySound = false;
        Time.timeScale = 1;
        MenuScene.Load();
        Engine.RunFrame(Frame);
    }

    static GameObject Find(string name) => MenuScene.Find(name);

    static void Click(string name, string method, string argument = null) => Find(name).SendMessage(method, argument == null ? null : Find(argument));

    static void Wait(float seconds)
    {
        for (var i = 0; i < Math.Round(seconds / Frame); i++) Engine.RunFrame(Frame);
    }

    [Fact]
    public void Job1_FirstLaunchWritesDefaultsAndALaterLaunchKeepsThemButV0L()
    {
        foreach (var key in new[] { "Control", "Sound", "VS", "MS", "ML", "V1L", "V2L", "V3L", "V4L", "V5L", "V6L", "V7L", "V8L", "Mission", "PlayerCoins" })
        {
            Assert.True(PlayerPrefs.HasKey(key), key);
            Assert.Equal(0, PlayerPrefs.GetInt(key));
        }
        Assert.Equal(1, PlayerPrefs.GetInt("V0L"));

        PlayerPrefs.SetInt("PlayerCoins", 700);
        PlayerPrefs.SetInt("V3L", 1);
        PlayerPrefs.SetInt("V0L", 0);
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
        Wait(0.3f);
        Click("Levels", "OnClickBack");
        Assert.True(Find("BlackScreen").activeSelf);
        Assert.True(Find("Selection").activeSelf);
        Wait(0.05f);
        Assert.True(Find("Levels").activeSelf);
        Wait(0.1f);
        Assert.False(Find("Levels").activeSelf);
    }
}
