/*
 * End-to-end checks that start the scenes through InitScene as the program does, then play them
 * through button presses, screen clicks, keys and elapsed time. The constructor sends Console
 * output to a StringWriter, so the Analytics, Audio and Push lines the game prints can be
 * searched. It also resets the static menu flags and push news, which outlive a test, and
 * registers the scenes. StartUp runs past the splash into the menu, Play then presses a menu
 * button and lets one frame apply it, and ShotAtPepas waits for a shot at the Pepas. Dispose
 * restores the console and fails the test if the engine logged any error.
 */
using System;
using System.IO;
using System.Linq;
using Assets._Scripts.All.Abstract;
using Assets._Scripts.All.Buttons;
using Assets._Scripts.All.CrossSetings;
using Assets._Scripts.Game;
using Assets._Scripts.Game.Code;
using Assets._Scripts.Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>The example's scenes, started as the program starts them and played through the pointer and keys.</summary>
public class GameTests : EngineTest, IDisposable
{
    readonly StringWriter _log = new StringWriter();
    /// <summary>
    /// Kept so Dispose can restore the real console.
    /// </summary>
    readonly TextWriter _console = Console.Out;

    public GameTests()
    {
        Console.SetOut(_log);
        MenuController.IsGame = MenuController.isEasy = MenuSetings.UnderFour = false;
        MenuSetings.IsSingle = true;
        ObtavelPushService.News = null;
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Assert.Empty(Host.Errors);
    }

    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Both helpers read through the current VolleyballController.Instance, so they follow it after
    /// a reload.
    /// </summary>
    static Interface Face => VolleyballController.Instance.Interface;
    static Score Score => VolleyballController.Instance.Score;
    static GameObject Object(string name) => GameObject.Find(name);
    static string Text(string name) => Object(name).GetComponent<UnityEngine.UI.Text>().text;

    static void StartUp()
    {
        Host.LoadFirst("InitScene");
        // Seven seconds covers the run from splash to menu: the start-up test still sees the
        // splash at 2.5 s and the Game scene by 6 s.
        Scenes.Run(7);
    }

    static void Play(string button)
    {
        StartUp();
        Scenes.Press(button);
        // One frame lets the load requested by the press take effect.
        Host.Frame(Frame);
    }

    /// <summary>Runs until the ball is sent to the Pepas, and returns the one it flies to.</summary>
    static PepasFamilyMember ShotAtPepas()
    {
        // Waits at most 3600 frames for the landing marker. Single then throws unless exactly one
        // Pepa target lies close to it.
        for (var i = 0; i < 3600 && !Object("PosHelper"); i++) Host.Frame(Frame);
        var helper = Object("PosHelper").GetComponent<PosHelper>();
        return Face.PepasFamily.Single(p => helper.CloseTo(p.TargetPos.position));
    }

    [Fact]
    public void StartUpShowsTheSplashThenTheMenuOrThePushNews()
    {
        Host.LoadFirst("InitScene");
        Scenes.Run(2.5f);
        Assert.Equal("OBTAVEL_Splash", Scene);
        Scenes.Run(3.5f);
        Assert.Equal("Game", Scene);
        Assert.Equal(GameState.Menu, GameController._state);
        Assert.Contains("Analytics: event StartApplication", _log.ToString());
        Assert.Contains("Analytics: screen Game", _log.ToString());

        Host.Reset();
        // With push news set, start-up ends in the Push scene instead of the menu.
        ObtavelPushService.News = "A new game";
        StartUp();
        Assert.Equal("Push", Scene);
    }

    [Fact]
    public void PlayReloadsIntoPlayAndTheFirstServeFliesToADolphin()
    {
        Play("Play1");
        Assert.Equal(GameState.Game, GameController._state);
        Assert.False(Object("Play1"));
        // The serve starts at height 7, and 2.45 s later the ball is within 0.5 of exactly one
        // dolphin target, which has played "Catch".
        Assert.Equal(7, Face.Ball.Position.y, 1);
        Scenes.Run(2.45f);
        var receiver = Face.Dolphins.Single(d => Vector3.Distance(Face.Ball.Position, d.TargetPos.position) < 0.5f);
        Assert.Equal("Catch", receiver.GetComponent<Animator>().lastPlayed);
    }

    [Fact]
    public void APepaNotClickedMissesAndTheDolphinsScore()
    {
        Play("Play1");
        var receiver = ShotAtPepas();
        // The tutorial shows for the first shot at the Pepas. Left unclicked, the receiver falls
        // and the dolphins lead 0 : 1.
        Assert.True(Object("Tutorial").activeSelf);
        Scenes.Run(3);
        Assert.Equal((0, 1), (Score.FirstPlayer, Score.SecondPlayer));
        Assert.Equal("Fall", receiver.GetComponent<Animator>().lastPlayed);
        Assert.Contains("Audio: missball", _log.ToString());
    }

    [Fact]
    public void APepaClickedBeforeTheBallLandsCatchesItAndSendsItBack()
    {
        // Seed 2 fixes the random draws of this rally.
        Random.InitState(2);
        Play("Play1");
        var receiver = ShotAtPepas();
        // Clicking the receiver readies it, removes the tutorial and saves "firstHit".
        Scenes.Click(Scenes.ScreenOf(receiver.name));
        Assert.True(receiver.RedyGo);
        Assert.False(Object("Tutorial"));
        Assert.True(PlayerPrefs.HasKey("firstHit"));
        Scenes.Run(5);
        var log = _log.ToString();
        // Some "del" line must follow the first "gip" line. If no "gip" appears, IndexOf gives -1
        // and Substring throws.
        Assert.Contains("Audio: del", log.Substring(log.IndexOf("Audio: gip")));
        Assert.Equal((0, 0), (Score.FirstPlayer, Score.SecondPlayer));
    }

    [Fact]
    public void TwoPlayersPlayTheDolphinsByHandWithTheirSkillPanel()
    {
        Play("Play2");
        Scenes.Run(1);
        // In two-player mode every dolphin is player-controlled and the skill panel shows.
        // Clicking Dolphin1 after Dolphin2 turns Dolphin2 back to NonActive.
        Assert.All(Face.Dolphins, d => Assert.Equal(Logic.Player, d.Logic));
        Assert.True(Object("DolphinSkills").activeSelf);
        Scenes.Click(Scenes.ScreenOf("Dolphin2"));
        Assert.Equal(PlayerState.Active, Face.Dolphins[1].State);
        Scenes.Click(Scenes.ScreenOf("Dolphin1"));
        Assert.Equal(PlayerState.NonActive, Face.Dolphins[1].State);
    }

    [Fact]
    public void ASkillButtonFillsThenTogglesItsSkillForItsSide()
    {
        Play("Play1");
        Scenes.Run(4);
        var image = Object("PepasPower").GetComponent<UnityEngine.UI.Image>();
        // The fill grows about 0.1 per second: near 0.4 at 4 s and full by 10.1 s. Until it is
        // full, a press is refused.
        Assert.InRange(image.fillAmount, 0.35f, 0.45f);
        Assert.False(Scenes.Press("PepasPower"));
        Scenes.Run(6.1f);
        Assert.Equal(1, image.fillAmount);
        Assert.True(Scenes.Press("PepasPower"));
        Assert.True(Object("PepasPowerParticles").GetComponent<ParticleSystem>().isPlaying);
        Assert.All(Face.PepasFamily, p => Assert.True(p.RedyGo));
        // A second press turns the skill off again for the whole family.
        Scenes.Press("PepasPower");
        Assert.False(Object("PepasPowerParticles").GetComponent<ParticleSystem>().isPlaying);
        Assert.All(Face.PepasFamily, p => Assert.False(p.RedyGo));
    }

    [Fact]
    public void TheScoreTextFollowsTheScoreInBothColourSchemes()
    {
        Play("Play1");
        // The score text updates on every change. The colour scheme read at that moment decides
        // its form.
        Score.SecondPlayer++;
        Assert.Equal("<color=red>0 : 1</color>", Text("Score"));
        MenuSetings.IsSingle = false;
        Score.FirstPlayer++;
        Assert.Equal("<color=green>1</color> : <color=blue>1</color>", Text("Score"));
    }

    static void WinFifthPoint()
    {
        Score.FirstPlayer = 4;
        // With 4 points already, this InitBall call is expected to count as the first side's fifth
        // point.
        VolleyballController.Instance.InitBall(Face.Dolphins[0], EventArgs.Empty);
    }

    [Fact]
    public void TheFifthPointShowsTheWinThenThePausePanelWithRestart()
    {
        Play("Play1");
        WinFifthPoint();
        Assert.True(Object("Fireworks1").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Object("Ball"));
        Assert.Equal("<color=green>5 : 0</color>", Text("WinText"));
        Assert.Equal("gol", Object("Krab").GetComponent<Animator>().lastPlayed);
        // About 2 s after the win, the win text is hidden and the pause panel offers restart with
        // the final score.
        Scenes.Run(2.1f);
        Assert.False(Face.WinPanel.Text.enabled);
        Assert.Equal("restart", Face.PausePanel.PlayRestartButton.sprite.name);
        Assert.Equal("<color=green>5 : 0</color>", Text("PauseScore"));
    }

    [Fact]
    public void RestartAfterAWinServesAgain()
    {
        Play("Play1");
        WinFifthPoint();
        Scenes.Run(2.1f);
        // Restart zeroes the score, stops the fireworks and closes the panel, and a dolphin
        // catches the new serve within 2.5 s.
        Scenes.Press("PlayRestart");
        Assert.Equal("<color=green>0 : 0</color>", Text("Score"));
        Assert.False(Object("Fireworks1").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Object("PausePanel"));
        Scenes.Run(2.5f);
        Assert.Contains(Face.Dolphins, d => d.GetComponent<Animator>().lastPlayed == "Catch");

        WinFifthPoint();
        // A second win must show the win text fully opaque again, so the fade of the first win is
        // undone.
        Assert.True(Face.WinPanel.Text.enabled);
        Assert.Equal(1, Face.WinPanel.Text.color.a);
        Assert.Equal("<color=green>5 : 0</color>", Text("WinText"));
    }

    [Fact]
    public void ThePauseButtonFreezesTheBallUntilResumeAndMenuGoesBack()
    {
        Play("Play1");
        Scenes.Run(1);
        Scenes.Click(Scenes.ScreenOf("PauseButton"));
        Assert.True(Object("PausePanel"));
        Assert.Equal("play", Face.PausePanel.PlayRestartButton.sprite.name);
        Assert.Equal("<color=green>0 : 0</color>", Text("PauseScore"));
        // While paused, the pause button's collider is off and the ball stays where it was.
        Assert.False(Face.PauseButton.GetComponent<Collider2D>().enabled);
        var frozen = Face.Ball.Position;
        Scenes.Run(1);
        Assert.Equal(frozen, Face.Ball.Position);

        Scenes.Press("PlayRestart");
        Scenes.Run(0.2f);
        Assert.NotEqual(frozen, Face.Ball.Position);
        Assert.True(Face.PauseButton.GetComponent<Collider2D>().enabled);

        Scenes.Click(Scenes.ScreenOf("PauseButton"));
        // Menu shows a loading screen for about a second, then returns to the menu state with the
        // Play1 button back.
        Scenes.Press("Menu");
        Assert.True(Object("LoadingScreen"));
        Scenes.Run(1.1f);
        Assert.False(Object("LoadingScreen"));
        Assert.Equal(GameState.Menu, GameController._state);
        Assert.False(MenuController.IsGame);
        Assert.True(Object("Play1"));
    }

    [Fact]
    public void EscapeReloadsThePlayAndLeavesThePushScene()
    {
        Play("Play1");
        var game = VolleyballController.Instance;
        // Escape during play reloads it: a new controller, still in the Game state. From the Push
        // scene, Escape returns to Game.
        Host.Key(KeyCode.Escape);
        Scenes.Run(0.1f);
        Assert.NotSame(game, VolleyballController.Instance);
        Assert.Equal(GameState.Game, GameController._state);

        Host.Reset();
        ObtavelPushService.News = "A new game";
        StartUp();
        Host.Key(KeyCode.Escape);
        Scenes.Run(2.1f);
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void TheNewsButtonSwitchesOnlyWithNewsAndActionRunsIt()
    {
        StartUp();
        // Without news the button stays in Game. With news it opens Push, where Action logs the
        // news text.
        Scenes.Press("News");
        Scenes.Run(2.1f);
        Assert.Equal("Game", Scene);

        ObtavelPushService.News = "A new game";
        Scenes.Press("News");
        Scenes.Run(2.1f);
        Assert.Equal("Push", Scene);
        Scenes.Press("Action");
        Assert.Contains("Push: action of 'A new game'", _log.ToString());
    }

    [Fact]
    public void F12WritesTheScreenshot()
    {
        StartUp();
        // Comparing file lists before and after finds only the new shot. It is deleted once read.
        var before = Directory.GetFiles(".", "Sccreenshot_*.png");
        Host.Key(KeyCode.F12);
        Host.Frame(Frame);
        var shot = Directory.GetFiles(".", "Sccreenshot_*.png").Except(before).Single();
        var png = File.ReadAllBytes(shot);
        File.Delete(shot);
        // The file's first four bytes must match this header.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        // Bytes 16 to 19, read big-endian, must equal twice the screen width.
        Assert.Equal(2 * Screen.width, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
    }

    [Fact]
    public void HoverInAndOutLeavesButtonsAsTheyWere()
    {
        StartUp();
        var start = Object("PauseButton").transform.localScale;
        Host.Pointer(Scenes.ScreenOf("PauseButton"));
        Scenes.Run(2);
        // Hovering for 2 s shrinks the button below 95 % of its scale, and 3 s after leaving it is
        // back within 0.011.
        Assert.True(Object("PauseButton").transform.localScale.x < start.x * 0.95f);
        Host.Pointer(Vector3.zero);
        Scenes.Run(3);
        Assert.True(Vector3.Distance(start, Object("PauseButton").transform.localScale) <= 0.011f);

        var g = new GameObject("SpriteButton");
        var renderer = g.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = "plain" };
        g.AddComponent<BoxCollider2D>();
        g.AddComponent<SpriteButton>().SelectButtonSprite = new Sprite { name = "lit" };
        // One frame runs before the pointer moves over the new button. Hovering swaps in the "lit"
        // sprite and leaving restores "plain".
        Host.Frame(Frame);
        Host.Pointer(Scenes.ScreenOf("SpriteButton"));
        Host.Frame(Frame);
        Assert.Equal("lit", renderer.sprite.name);
        Host.Pointer(Vector3.zero);
        Host.Frame(Frame);
        Assert.Equal("plain", renderer.sprite.name);
    }

    [Fact]
    public void ABallAboveTheTopEdgeDrawsTheCameraUp()
    {
        StartUp();
        var camera = Face.MainCamera.transform;
        // A ball at y = 12 must lift the camera above 0.5 within 2 s. With the ball back at 0, the
        // camera falls below 70 % of that height within 2 s.
        Face.Ball.Position = new Vector3(0, 12, 1);
        Scenes.Run(2);
        var up = camera.position.y;
        Assert.True(up > 0.5f);
        Face.Ball.Position = new Vector3(0, 0, 1);
        Scenes.Run(2);
        Assert.InRange(camera.position.y, 0, up * 0.7f);
    }

    [Fact]
    public void ATrackerShotShowsThePosHelperAtTheLandingPointForTheFlight()
    {
        StartUp();
        var target = Face.PepasFamily[0];
        Face.Ball.Flight(target, Ball.Efects.Tracker);
        var helper = Object("PosHelper").GetComponent<PosHelper>();
        // The marker sits at the landing point within less than 0.2. It is still there after 2.4 s
        // and gone by 2.6 s.
        Assert.True(helper.CloseTo(target.TargetPos.position));
        Assert.False(helper.CloseTo(target.TargetPos.position + new Vector3(0.2f, 0)));
        Scenes.Run(2.4f);
        Assert.True(Object("PosHelper"));
        Scenes.Run(0.2f);
        Assert.False(Object("PosHelper"));
    }
}
