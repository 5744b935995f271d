// The part of the start that Unity's scene files would be: it builds in code the objects that
// the InitScene, OBTAVEL_Splash, Push and Game scenes hold, with the inspector values that the
// game's code reads, and registers them with the host. Art is left blank. It also offers the
// moves a person makes (run, click, press, look) to Program and the tests.
using System;
using System.Linq;
using System.Text;
using Assets._Scripts.All.Buttons;
using Assets._Scripts.All.CrossSetings;
using Assets._Scripts.All.UI;
using Assets._Scripts.Game;
using Assets._Scripts.Game.Panels;
using Assets._Scripts.Game.Ui;
using Assets._Scripts.Menu;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UIButton = UnityEngine.UI.Button;

public static class Scenes
{
    /// <summary>
    /// This is the seconds per step used by Run, Click and Press.
    /// </summary>
    public const float Frame = 1 / 60f;

    public static void Register()
    {
        Host.AddScene("InitScene", InitScene);
        Host.AddScene("OBTAVEL_Splash", () => Add<Text>("Logo").text = "OBTAVEL");
        Host.AddScene("Push", Push);
        Host.AddScene("Game", Game);
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. An object
    /// made inactive is skipped by GameObject.Find, and so also by Find below.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, bool active = true) where T : Component, new() =>
        Make(name, parent, x, y, active).AddComponent<T>();

    static UIButton Button(string name, Transform parent, UnityAction onClick)
    {
        var b = Add<UIButton>(name, parent);
        b.onClick.AddListener(onClick);
        return b;
    }

    static void InitScene()
    {
        // The KeyListener shares this object with the SceneLoader.
        var g = Make("SceneLoader");
        g.AddComponent<KeyListener>();
        var loader = g.AddComponent<SceneLoader>();
        // The fade and loading screens start inactive, and the fade Image is black with alpha 0.
        loader.fadeScreen = Make("Fade", g.transform, active: false);
        loader.fadeScreen.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        loader.loading_screen = Make("LoadingScreen", g.transform, active: false);
        loader.loading_screen.AddComponent<Text>().text = "Loading...";
        // After the OBTAVEL_Splash scene, the loader is set to go on to Game.
        loader.splash_scenes.Add(SceneLoader.Scenes.OBTAVEL_Splash);
        loader.first_scene = SceneLoader.Scenes.Game;
        Add<ManagerGoogle>("ManagerGoogle");
        Add<ScreenShotTaker>("ScreenShotTaker");
    }

    static void Push()
    {
        var news = Add<PN_CanvasCompatibility>("PushCanvas");
        // Each push button is wired straight to a method of the canvas. Back is set to return to
        // Game.
        Button("News", news.transform, news.NewsBtn);
        Button("Action", news.transform, news.ActionBtn);
        Add<SwitchBackToScene>("Back").target_scene = SceneLoader.Scenes.Game;
    }

    static void Game()
    {
        var camera = Add<Camera>("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        // Pepas stand at x -6 and -3 and dolphins at 3 and 6, all at y -2 (see Member).
        var pepas = new[] { Member<PepasFamilyMember>("Pepa1", -6), Member<PepasFamilyMember>("Pepa2", -3) };
        var dolphins = new[] { Member<DolphinsFamilyMember>("Dolphin1", 3), Member<DolphinsFamilyMember>("Dolphin2", 6) };

        var ball = Add<Ball>("Ball", null, 0, 0);
        // Add sets only x and y, so the ball's z of 1 is set afterwards.
        ball.transform.position = new Vector3(0, 0, 1);
        ball.gameObject.AddComponent<SpriteRenderer>();
        ball.Animator = ball.gameObject.AddComponent<Animator>();
        ball._shadow = Add<SpriteRenderer>("Shadow", ball.transform, 0, -0.5f);
        var helper = Add<PosHelper>("PosHelper", active: false);
        helper.gameObject.AddComponent<SpriteRenderer>();
        // _posHelper is private, so it is filled by field name through Host.Set.
        Host.Set(ball, "_posHelper", helper);

        // The pause button hangs off the camera at (8, 4.3). Its BoxCollider2D lets the pointer
        // reach the ScaleButton added below.
        var pauseButton = Add<SpriteRenderer>("PauseButton", camera.transform, 8, 4.3f).gameObject;
        pauseButton.AddComponent<BoxCollider2D>();
        // The pause panel starts inactive and cannot be found by name until it is shown. The win
        // panel starts active.
        var pausePanel = Add<PausePanel>("PausePanel", active: false);
        pausePanel.ScoreText = Add<Text>("PauseScore", pausePanel.transform);
        pausePanel.PlayRestartButton = Add<Image>("PlayRestart", pausePanel.transform);
        pausePanel.PlayRestartButton.gameObject.AddComponent<UIButton>().onClick.AddListener(pausePanel.OnPlayRestart_ButtonClick);
        // The order of these sprites is restart first, then play.
        pausePanel.ButtonSprites = new[] { new Sprite { name = "restart" }, new Sprite { name = "play" } };
        Button("Menu", pausePanel.transform, pausePanel.OnMenu_ButtonClick);
        var winPanel = Add<WinPanel>("WinPanel");
        winPanel.Text = Add<Text>("WinText", winPanel.transform);

        var ui = Make("Ui");
        var score = Add<Text>("Score", ui.transform);
        var pepasSkills = Make("PepasSkills", ui.transform);
        var dolphinSkills = Make("DolphinSkills", ui.transform);
        // Each side gets a Power and a Hide skill button. Player 1 is the pepas and player 2 the
        // dolphins.
        SkillButton("PepasPower", pepasSkills, Ball.Efects.Power, 1);
        SkillButton("PepasHide", pepasSkills, Ball.Efects.Hide, 1);
        SkillButton("DolphinPower", dolphinSkills, Ball.Efects.Power, 2);
        SkillButton("DolphinHide", dolphinSkills, Ball.Efects.Hide, 2);
        // Only the dolphins' skill panel is handed to Ui.
        ui.AddComponent<Ui>().DolphinSkisl = dolphinSkills;

        var effects = Make("WinEffects");
        // The fireworks sit at (-4, 2) and (4, 2) under WinEffects, which is given to the
        // controller as _effects.
        Add<ParticleSystem>("Fireworks1", effects.transform, -4, 2);
        Add<ParticleSystem>("Fireworks2", effects.transform, 4, 2);
        var clouds = Add<C_Clouds>("Clouds", null, 0, 3.5f);
        // The clouds are children of the Clouds object, which is how C_Clouds finds them.
        Make("Cloud1", clouds.transform, -5);
        Make("Cloud2", clouds.transform, 4, 0.5f);
        var title = Add<C_Text>("Title", null, 0, 2.5f);
        title.gameObject.AddComponent<Text>().text = "Beach volleyball";

        // Interface is given the players, the ball, the pause button, both panels, the score text
        // and the camera.
        var face = Add<Interface>("Interface");
        face.Dolphins = dolphins;
        face.PepasFamily = pepas;
        face.Ball = ball;
        face.PauseButton = pauseButton.AddComponent<ScaleButton>();
        face.PausePanel = pausePanel;
        face.WinPanel = winPanel;
        face.UiScoreText = score;
        face.MainCamera = camera;

        var game = Add<VolleyballController>("VolleyballController");
        game._Interface = face.transform;
        game._krab = Add<C_Krab>("Krab", null, 0, -4);
        game._krab.gameObject.AddComponent<Animator>();
        game._effects = effects;
        game._tutor = Add<C_Tuturial>("Tutorial", active: false);
        game._tutor.gameObject.AddComponent<SpriteRenderer>();
        game.isFirsHit = true;

        var menu = Add<MenuController>("MenuController");
        menu._clouds = clouds;
        menu._text = title;
        menu._Interface = Make("MenuButtons").transform;
        // Play1 starts a one-person match and Play2 a two-person one. OnPlay_ButtonClick reloads
        // Game, so Game runs again and builds every object afresh.
        Button("Play1", menu._Interface, () => menu.OnPlay_ButtonClick(true));
        Button("Play2", menu._Interface, () => menu.OnPlay_ButtonClick(false));
        // Easy and UnderFour toggle: each click passes the opposite of the current static value.
        // For example, isEasy false becomes true.
        Button("Easy", menu._Interface, () => menu.OnEasy_ButtonClick(!MenuController.isEasy));
        Button("UnderFour", menu._Interface, () => menu.OnUnderFour_ButtonClick(!MenuSetings.UnderFour));
        var news = Add<PN_CanvasCompatibility>("NewsCanvas");
        Button("News", news.transform, news.NewsBtn);
    }

    /// <summary>A family member with the children its code reaches: child 0 animates its jump.</summary>
    static T Member<T>(string name, float x) where T : Player, new()
    {
        var g = Make(name, null, x, -2);
        // The collider is 1.5 wide, 2 high and 1 deep, centred on the member at y -2.
        g.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2, 1);
        var animator = g.AddComponent<Animator>();
        // The Jump animator is added before the other children so that it is child 0.
        Add<Animator>(name + "Jump", g.transform);
        var member = g.AddComponent<T>();
        // _animator is private, so it is filled by field name with the member's own root Animator.
        Host.Set(member, "_animator", animator);
        // TargetPos, 1.5 above the member, is where Ball.Flight ends its arc. FallPos is 2.5 below
        // the member.
        member.TargetPos = Make(name + "Target", g.transform, 0, 1.5f).transform;
        member.FallPos = Make(name + "Fall", g.transform, 0, -2.5f).transform;
        // Only dolphins start with their effect animator active.
        member._effect = Add<Animator>(name + "Effect", g.transform, active: member is DolphinsFamilyMember);
        Host.Set(member, "schelk_effect", Add<Animator>(name + "Schelk", g.transform));
        return member;
    }

    static void SkillButton(string name, GameObject panel, Ball.Efects efect, int player)
    {
        var skill = Add<UiSkillButton>(name, panel.transform);
        skill.SkillImage = skill.gameObject.AddComponent<Image>();
        skill.SkillButton = skill.gameObject.AddComponent<UIButton>();
        // Clicking the skill's UI button calls Enable.
        skill.SkillButton.onClick.AddListener(skill.Enable);
        skill.ParticleSystem = Add<ParticleSystem>(name + "Particles", skill.transform);
        skill.Efect = efect;
        skill.Player = player;
        // The private _time field is filled by name with 10 seconds.
        Host.Set(skill, "_time", 10f);
    }

    public static void Run(float seconds)
    {
        // Run(1) steps about 60 frames of Frame seconds each. Zero or a negative value runs none.
        for (var t = 0f; t < seconds; t += Frame) Host.Frame(Frame);
    }

    /// <summary>
    /// GameObject.Find returns only active objects. A null result becomes an ArgumentException,
    /// which Program prints.
    /// </summary>
    public static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    /// <summary>
    /// The object's world position goes through Camera.main, which gives the point a click by name
    /// uses.
    /// </summary>
    public static Vector3 ScreenOf(string name) => Camera.main.WorldToScreenPoint(Find(name).transform.position);

    /// <summary>Moves the pointer there, presses and releases the button, a frame each.</summary>
    public static void Click(Vector3 screen)
    {
        Host.Pointer(screen);
        Host.Frame(Frame);
        Host.Mouse(true);
        Host.Frame(Frame);
        Host.Mouse(false);
        Host.Frame(Frame);
    }

    /// <summary>Presses a UI button, as a touch on it would; a disabled one ignores it.</summary>
    public static bool Press(string name)
    {
        var button = Find(name).GetComponent<UIButton>() ?? throw new ArgumentException(name + " is not a UI button");
        // A disabled or non-interactable button still lets a frame run. Only interactable is
        // returned, and false makes Program print "disabled".
        if (button.interactable && button.enabled) button.onClick.Invoke();
        Host.Frame(Frame);
        return button.interactable;
    }

    public static string Look()
    {
        // The first line holds the active scene's name and Time.time to two decimals.
        var s = new StringBuilder($"scene {SceneManager.GetActiveScene().name}, time {Time.time:0.00} s\n");
        foreach (var g in Host.Objects)
        {
            // An object with no reported component is left out of the listing.
            var state = g.GetComponents<Component>().Select(State).Where(x => x != null).ToList();
            if (state.Count == 0) continue;
            // Positions are given in screen pixels while a main camera exists, otherwise in world
            // units, as in InitScene.
            var p = Camera.main ? Camera.main.WorldToScreenPoint(g.transform.position) : g.transform.position;
            s.Append($"  {g.name} at ({p.x:0}, {p.y:0}) {string.Join(", ", state)}\n");
        }
        return s.ToString();
    }

    static string State(Component c)
    {
        switch (c)
        {
            // Disabled text shows "hidden". Alpha is printed only when it is below 1.
            case Text t: return $"text \"{t.text}\"" + (t.enabled ? t.color.a < 1 ? $" alpha {t.color.a:0.##}" : "" : " hidden");
            case Image i: return $"fill {i.fillAmount:0.##}" + (i.sprite ? " sprite " + i.sprite.name : "") + (i.color.a < 1 ? $" alpha {i.color.a:0.##}" : "");
            // An animator is listed only once something has been played on it.
            case Animator a: return a.lastPlayed == null ? null : "animator " + a.lastPlayed;
            case SpriteRenderer r: return r.enabled ? "shown" : "hidden";
            case ParticleSystem p: return p.isPlaying ? "particles playing" : "particles stopped";
            case UIButton b: return b.interactable ? "button" : "button disabled";
            // A 2D collider is listed only while it is disabled.
            case Collider2D b when !b.enabled: return "collider off";
            case Camera _: return "camera";
            case Assets._Scripts.All.Abstract.Button h: return $"scale {h.transform.localScale.x:0.##}";
            // A player shows its controller and selection, plus "ready" when RedyGo is set.
            case Player m: return $"{m.Logic} {m.State}" + (m.RedyGo ? " ready" : "");
            default: return null;
        }
    }
}
