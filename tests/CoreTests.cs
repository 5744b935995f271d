/*
 * Unit checks of the core helpers, each starting from the empty engine that EngineTest sets up:
 * score text and win rule, weighted and eliminating random picks, how the language is chosen and
 * strings are looked up, delayed Feature calls, pointer selection and dragging, spacing of
 * fullscreen ads, and screen edges. The pointer tests share one pattern. Camera2D and MakeItem
 * build a camera and a collider object, and Mouse moves the pointer, sets the button, calls the
 * selector and then ends a 0.1 s frame. Static events are unsubscribed in finally blocks, so
 * handlers do not leak into later tests.
 */
using System;
using System.Collections.Generic;
using Assets._Scripts.All;
using Assets._Scripts.All.Abstract.Interfaces;
using Assets._Scripts.All.Attributes;
using Assets._Scripts.Game.Code;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class CoreTests : EngineTest
{
    [Fact]
    public void ScoreTextColoursTheLeaderInSingleAndBothSidesInMultiple()
    {
        // In Single mode the whole text takes one colour: green for the 3 : 3 tie, red once the
        // second side leads 3 : 4. Multiple colours each side on its own.
        var score = new Score { FirstPlayer = 3, SecondPlayer = 3 };
        Assert.Equal("<color=green>3 : 3</color>", score.ToString(Score.Parameters.Single));
        score.SecondPlayer = 4;
        Assert.Equal("<color=red>3 : 4</color>", score.ToString(Score.Parameters.Single));
        Assert.Equal("<color=green>3</color> : <color=blue>4</color>", score.ToString(Score.Parameters.Multiple));
        Assert.False(score.IsWin);
        // IsWin is expected to stay false at 3 : 4 and turn true at 5 : 4.
        score.FirstPlayer = 5;
        Assert.True(score.IsWin);
    }

    [Fact]
    public void WeightedRandomPicksTheOnlyWeightedIndexAndRejectsAnEmptyArray()
    {
        // Twenty seeds show the result does not hang on the draw: one non-zero weight must be
        // picked every time.
        for (var seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            Assert.Equal(1, WeightedRandom.RandomW(new[] { 0f, 1f, 0f }));
            // CalcLookups builds the table once, and PrecalculatedRandomW must pick index 0, the
            // only weighted entry of { 2, 0 }.
            Assert.Equal(0, WeightedRandom.PrecalculatedRandomW(WeightedRandom.CalcLookups(new[] { 2f, 0f })));
        }
        // An empty array is expected to give -1 instead of an index.
        Assert.Equal(-1, WeightedRandom.RandomW(new float[0]));
    }

    [Fact]
    public void LocalComesFromTheDeviceThenFromTheSavedChoice()
    {
        // Records every value the static change event raises, in order.
        var changes = new List<Local>();
        Localization.OnLocalizationChange += changes.Add;
        try
        {
            ForgetLocal();
            // With nothing cached or saved, a Ukrainian device is expected to resolve to RUS, and
            // that first resolution raises the event.
            Application.systemLanguage = SystemLanguage.Ukrainian;
            Assert.Equal(Local.RUS, Localization.Local);
            Localization.Local = Local.FRA;
            // Setting the same value again must not raise the event, so changes holds only RUS
            // then FRA. The choice is saved as its name under PlayerLocalization.
            Localization.Local = Local.FRA;
            Assert.Equal(new[] { Local.RUS, Local.FRA }, changes);
            Assert.Equal("FRA", PlayerPrefs.GetString("PlayerLocalization"));

            // Once the cache is cleared, the saved FRA wins over the device language.
            ForgetLocal();
            Assert.Equal(Local.FRA, Localization.Local);
            ForgetLocal();
            // A saved value that is no Local is ignored, and the Spanish device then gives ISP.
            PlayerPrefs.SetString("PlayerLocalization", "Klingon");
            Application.systemLanguage = SystemLanguage.Spanish;
            Assert.Equal(Local.ISP, Localization.Local);
        }
        finally
        {
            Localization.OnLocalizationChange -= changes.Add;
        }
    }

    /// <summary>
    /// Sets the private static cache _local to Local.none through reflection, so the next read of
    /// Local resolves it again.
    /// </summary>
    static void ForgetLocal() =>
        typeof(Localization).GetField("_local", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, Local.none);

    [Fact]
    public void GetStringReadsTheShippedStringsInTheDeviceLanguage()
    {
        LocalizationManager.Init();
        Assert.True(LocalizationManager.is_ready);
        // "[Menu]" must not become a language key.
        Assert.False(LocalizationManager.languages.ContainsKey("[Menu]"));
        Assert.Equal("Easy, for the little ones", LocalizationManager.GetString("easy"));
        Application.systemLanguage = SystemLanguage.Russian;
        Assert.Equal("Играть", LocalizationManager.GetString("play"));
        // Ukrainian and French are expected to get the English text.
        Application.systemLanguage = SystemLanguage.Ukrainian;
        Assert.Equal("Sound", LocalizationManager.GetString("sound"));
        Application.systemLanguage = SystemLanguage.French;
        Assert.Equal("Play", LocalizationManager.GetString("play"));
        // An unknown key yields "####".
        Assert.Equal("####", LocalizationManager.GetString("missing"));
    }

    [Fact]
    public void EliminatingRandomAvoidsTheLastPickWhereThereIsAnother()
    {
        // With 1 as the last pick, 2 must come out in every one of 20 runs. When 1 is the only
        // candidate, it is returned anyway.
        for (var i = 0; i < 20; i++)
            Assert.Equal(2, C_ElimnateRandom<int>.f_EliminatingRandom(1, new List<int> { 1, 2 }));
        Assert.Equal(1, C_ElimnateRandom<int>.f_EliminatingRandom(1, new List<int> { 1 }));
    }

    [Fact]
    public void FeatureCallsRunAfterTheirTimeAndEndWithTheScene()
    {
        var calls = 0;
        // Registers a scene with no setup, so the load below only clears the current one.
        Host.AddScene("Empty", () => { });
        Feature.Invoke(1, () => calls++);
        Feature.Invoke(2, () => calls++);
        // After 0.5 s the 1 s call has not run. After 1.1 s it has run once.
        Host.Frame(0.5f);
        Assert.Equal(0, calls);
        Host.Frame(0.6f);
        Assert.Equal(1, calls);
        // The 2 s call is still pending here, and after the load and 4 more seconds it never runs.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
        Host.Frame(2);
        Host.Frame(2);
        Assert.Equal(1, calls);
    }

    /// <summary>
    /// Only Item carries the attribute; Plain lacks it. Item counts its Select and UnSelect calls.
    /// </summary>
    [Selectable]
    public class Item : MonoBehaviour, ISelectable
    {
        public int selected, unselected;
        public void Select() => selected++;
        public void UnSelect() => unselected++;
    }

    public class Plain : MonoBehaviour, ISelectable
    {
        public void Select() { }
        public void UnSelect() { }
    }

    static Item MakeItem(float x)
    {
        var g = new GameObject("Item");
        g.transform.position = new Vector3(x, 0);
        // The collider lets a pointer ray hit the object.
        g.AddComponent<BoxCollider>();
        return g.AddComponent<Item>();
    }

    /// <summary>Presses or releases the button over world x, calls the selector, then ends the frame.</summary>
    static void Mouse(bool down, float x, Action select)
    {
        // Maps world x through the main camera, so the pointer lands over that world point.
        Host.Pointer(Camera.main.WorldToScreenPoint(new Vector3(x, 0)));
        Host.Mouse(down);
        select();
        Host.Frame(0.1f);
    }

    static void Camera2D()
    {
        var cam = new GameObject("Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
    }

    [Fact]
    public void SelectSelectebleClicksAndDoubleClicksAnItemUnderThePointer()
    {
        Camera2D();
        var item = MakeItem(2);
        var s = new SelectSelecteble<Item>();
        var log = new List<string>();
        s.OnMouseButtonDown += i => log.Add("down");
        s.OnMouseButtonUp += i => log.Add("up");
        s.OnDoubleClick += i => log.Add("double");

        // A click at x = -3 hits nothing and raises no event.
        Mouse(true, -3, s.Select);
        Mouse(false, -3, s.Select);
        Assert.Empty(log);

        Mouse(true, 2, s.Select);
        Mouse(false, 2, s.Select);
        Assert.Equal(new[] { "down", "up" }, log);
        Assert.Equal(1, item.selected);

        // The second click is a down 0.2 s after the first release. It logs "double" before
        // "down", logs no "up", and does not select again.
        Mouse(true, 2, s.Select);
        Mouse(false, 2, s.Select);
        Assert.Equal(new[] { "down", "up", "double", "down" }, log);
        Assert.Equal(1, item.selected);
    }

    [Fact]
    public void MoveSelectableDragsTheItemAndDoubleClickKeepsItWithoutTheAttribute()
    {
        Camera2D();
        var item = MakeItem(0);
        var m = new MoveSelectable<Item>();
        Mouse(true, 0, m.MoveItem);
        Assert.Equal(1, item.selected);
        // Ten frames held at x = 4 must leave the item between 1 and 4, so it moves toward the
        // pointer instead of jumping there.
        for (var i = 0; i < 10; i++) Mouse(true, 4, m.MoveItem);
        Assert.InRange(item.transform.position.x, 1f, 4f);
        Mouse(false, 4, m.MoveItem);
        Assert.Equal(1, item.unselected);

        var plain = new GameObject("Plain");
        plain.transform.position = new Vector3(-4, 0);
        plain.AddComponent<BoxCollider>();
        plain.AddComponent<Plain>();
        var p = new MoveSelectable<Plain>();
        var doubles = 0;
        var downs = 0;
        p.OnDoubleClick += _ => doubles++;
        p.OnMouseButtonDown += _ => downs++;
        // Two clicks on the unattributed Plain give one double click and two downs.
        for (var i = 0; i < 2; i++)
        {
            Mouse(true, -4, p.MoveItem);
            Mouse(false, -4, p.MoveItem);
        }
        Assert.Equal((1, 2), (doubles, downs));
    }

    [Fact]
    public void InterstitialsAreTwoSecondsApartAndStopOnceAdsAreDisabled()
    {
        new GameObject("ManagerGoogle").AddComponent<ManagerGoogle>();
        var disabled = 0;
        ManagerGoogle.Callback onDisabled = () => disabled++;
        ManagerGoogle.OnAdsDisabled += onDisabled;
        try
        {
            // At 1 s no ad is shown, and at 2.5 s one is. 1.5 s later the next is refused, and 2 s
            // after the last one it is allowed.
            Host.Frame(1);
            Assert.False(ManagerGoogle.Instance.ShowFullscreenBanner());
            Host.Frame(1.5f);
            Assert.True(ManagerGoogle.Instance.ShowFullscreenBanner());
            Host.Frame(1.5f);
            Assert.False(ManagerGoogle.Instance.ShowFullscreenBanner());
            Host.Frame(0.5f);
            Assert.True(ManagerGoogle.Instance.ShowFullscreenBanner());
            Host.Frame(3);
            // Disabling raises OnAdsDisabled once, and every later request is refused.
            ManagerGoogle.Instance.DisableAdmob();
            Assert.False(ManagerGoogle.Instance.ShowFullscreenBanner());
            Assert.Equal(1, disabled);
        }
        finally
        {
            ManagerGoogle.OnAdsDisabled -= onDisabled;
        }
    }

    [Fact]
    public void ScreenEdgesComeFromTheGuiCameraWhenThereIsOne()
    {
        Camera2D();
        Camera.main.transform.position = new Vector3(1, 2, -10);
        // With the camera at (1, 2): left = 1 - 5 · 1280 / 720 ≈ -7.89, top = 2 + 5 = 7, height =
        // 10.
        Assert.Equal(1 - 5 * 1280 / 720f, PNGetScreen.left, 3);
        Assert.Equal(7, PNGetScreen.top, 3);
        Assert.Equal(10, PNGetScreen.height, 3);

        // Once an object named "GUI Camera" exists, its size 2 rules: bottom -2, width 4 · 1280 /
        // 720 ≈ 7.11, and the world origin maps to screen x 640.
        var gui = new GameObject("GUI Camera").AddComponent<Camera>();
        gui.orthographicSize = 2;
        Assert.Equal(-2, PNGetScreen.bottom, 3);
        Assert.Equal(4 * 1280 / 720f, PNGetScreen.width, 3);
        Assert.Equal(640, PNGetScreen.WorldToScreenPoint(Vector3.zero).x, 3);
    }
}
