// The menu scene, loaded in code as Unity's scene loader would: each object is made inactive, given
// its scripts and their inspector values, then what the scene shows first is activated.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>
    /// One frame in seconds; Wait, the host and the tests all step Engine.RunFrame by this much.
    /// </summary>
    public const float Frame = 1 / 60f;

    /// <summary>Runs frames of 1/60 s for so many seconds.</summary>
    public static void Wait(float seconds)
    {
        // The frame count is the rounded quotient: 0.05 s gives 3 frames, 0.1 s gives 6, and zero
        // or negative seconds run none.
        for (var i = 0; i < Math.Round(seconds / Frame); i++) Engine.RunFrame(Frame);
    }

    /// <summary>
    /// Matches hidden objects too, by exact name in creation order, and gives null when none
    /// matches, so "Bus" never finds "Bus0".
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    public static void Load()
    {
        // Clears objects, Invokes, tweens and any quit request from an earlier load; static fields
        // of the scripts are not reset here.
        Engine.Unload();
        var blackScreen = Make("BlackScreen");
        // AddComponent removes the plain Transform first, so this RectTransform takes its place.
        blackScreen.AddComponent<RectTransform>();
        blackScreen.AddComponent<Image>().color = new Color(0, 0, 0, 1);
        GameObject setting = Make("Setting"), exit = Make("Exit"), menu = Make("Menu"), selection = Make("Selection"), levels = Make("Levels");

        var manager = Make("MenuManager");
        var util = manager.AddComponent<MainUtill>();
        util.AS = manager.AddComponent<AudioSource>();
        util.ACC = new[] { new AudioClip { name = "click" }, new AudioClip { name = "buy" } };
        (util.BlackScreen, util.Setting, util.Exit) = (blackScreen, setting, exit);

        // The two panel controllers mirror each other: Menu leads forward to Selection, Levels
        // leads back to it, and both share the black screen, Setting and Exit.
        var menuPanel = menu.AddComponent<PanalController>();
        (menuPanel.Current, menuPanel.Next, menuPanel.BlackScreen, menuPanel.Setting, menuPanel.exit) = (menu, selection, blackScreen, setting, exit);
        var levelsPanel = levels.AddComponent<PanalController>();
        (levelsPanel.Current, levelsPanel.Back, levelsPanel.BlackScreen, levelsPanel.Setting, levelsPanel.exit) = (levels, selection, blackScreen, setting, exit);

        var picker = selection.AddComponent<VehicalSelection>();
        (picker.Current, picker.Next, picker.Back, picker.BlackScreen, picker.insufficent) = (selection, levels, menu, blackScreen, Make("Insufficient"));
        // Bus n sits at index n here and in every array below, so index 0 costs nothing and index
        // 7 costs most.
        picker.Busues = Enumerable.Range(0, 8).Select(n => Make("Bus" + n)).ToArray();
        picker.VehicalPrices = new[] { 0, 500, 1000, 1500, 2000, 3000, 4000, 5000 };
        picker.SpeedArr = new[] { 0.4f, 0.45f, 0.5f, 0.6f, 0.65f, 0.7f, 0.8f, 0.9f };
        picker.ACCArr = new[] { 0.3f, 0.4f, 0.5f, 0.5f, 0.6f, 0.7f, 0.75f, 0.85f };
        picker.HandArr = new[] { 0.8f, 0.75f, 0.7f, 0.65f, 0.6f, 0.55f, 0.5f, 0.45f };
        picker.PowerArr = new[] { 0.35f, 0.5f, 0.45f, 0.6f, 0.7f, 0.65f, 0.8f, 1f };
        (picker.Speed, picker.Acceleration, picker.Hand, picker.Power) = (Bar("Speed"), Bar("Acceleration"), Bar("Hand"), Bar("Power"));
        (picker.userCoin, picker.priceTxt) = (Make("Coins").AddComponent<Text>(), Make("Price").AddComponent<Text>());
        picker.priceTxt.text = "0";
        (picker.Lock, picker.UnlockBtn) = (Make("Lock"), Make("UnlockBtn"));

        Make("Bus").AddComponent<VehicalController>();
        // Only these two objects carry a tag other than "Untagged".
        Make("Checkpoint", "mission").AddComponent<Collider>();
        Make("FinishLine", "Finish").AddComponent<Collider>();
        var pickup = Make("Pickup");
        pickup.AddComponent<Collider>();
        pickup.AddComponent<rotateitem>();
        var button = Make("RewardedVideoButton");
        button.AddComponent<Text>();
        button.AddComponent<ButtonShowRewardedVideo>();

        // Each SetActive sends OnEnable to its scripts at once, in this order; Start waits for the
        // next RunFrame. Objects not named, such as Setting, Selection, Levels, Bus1 to Bus7 and
        // Lock, stay hidden.
        foreach (var name in new[] { "BlackScreen", "MenuManager", "Menu", "Bus0", "Speed", "Acceleration", "Hand", "Power", "Coins", "Price", "Bus", "Checkpoint", "FinishLine", "Pickup", "RewardedVideoButton" })
            Find(name).SetActive(true);
    }

    /// <summary>
    /// SetActive(true) returns early on an active object, so without starting inactive the
    /// activation in Load would send no OnEnable.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.SetActive(false);
        return o;
    }

    static Image Bar(string name)
    {
        var bar = Make(name).AddComponent<Image>();
        // An Image's fill defaults to 1, so bars start empty instead.
        bar.fillAmount = 0;
        return bar;
    }

    /// <summary>
    /// One line of what the screen shows: each active object with its Text, its bar's fill (or its
    /// alpha while faded) and its turn, then GameplayController's flags.
    /// </summary>
    public static string Screen() => string.Join(" | ", Engine.Objects.Where(o => o.activeSelf).Select(Describe))
        + $" || MissionComplete={GameplayController.MissionComplete} GameOverTrigger={GameplayController.GameOverTrigger}";

    static string Describe(GameObject o)
    {
        var (text, image, turn) = (o.GetComponent<Text>(), o.GetComponent<Image>(), o.transform.localRotation);
        var shown = o.name;
        if (text != null) shown += $" \"{text.text}\"";
        // Full alpha shows the fill, e.g. "Speed 0.40"; anything less shows the fade, e.g.
        // "BlackScreen alpha 0.50".
        if (image != null) shown += image.color.a == 1 ? $" {image.fillAmount:0.00}" : $" alpha {image.color.a:0.00}";
        // The angle is 2·acos(w) in degrees whatever the axis: w = cos 12.5° gives 25.0. The clamp
        // keeps Acos from NaN when rounding pushes w past ±1.
        if (!turn.IsIdentity) shown += $" turned {2 * Math.Acos(Math.Clamp(turn.W, -1, 1)) * 180 / Math.PI:0.0} deg";
        return shown;
    }
}
