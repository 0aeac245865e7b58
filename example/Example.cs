// The start, in the Unity host's part (README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.GameObject;

public static class Example
{
    /// <summary>
    /// Reads commands until input ends or the game quits, printing State after each one; Load must
    /// run first so that a scene exists.
    /// </summary>
    public static void Main()
    {
        Load();
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Run(line) ? State() : "quit");
        }
    }

    /// <summary>
    /// Builders are registered by name before the first LoadScene, which looks the name up and
    /// calls the builder to create that scene's objects.
    /// </summary>
    public static void Load()
    {
        SceneManager.scenes["Title"] = Title;
        SceneManager.scenes["Game"] = Game;
        SceneManager.LoadScene("Title");
    }

    // FRAMES, then buttons held, AXIS=VALUE (_ for a space) and click=BUTTON on the first frame. False on quit.
    public static bool Run(string line)
    {
        // Underscores become spaces before the split at '=', so "45 Mouse_X=5 Fire1" gives ["45"],
        // ["Mouse X","5"] and ["Fire1"].
        var words = line.Split(' ').Select(w => w.Replace('_', ' ').Split('=')).ToList();
        var click = words.Find(w => w[0] == "click");
        words.Remove(click);
        // Skip(1) keeps the frame count, which is also a one-part word, out of the held buttons.
        // The buttons stay held for every frame of the line, and because Frame copies them into
        // last, GetButtonDown is true only on the first frame.
        Input.held = words.Skip(1).Where(w => w.Length == 1).Select(w => w[0]).ToHashSet();
        // Axes are replaced on each line rather than merged, so an axis left out reads 0 again; a
        // repeated axis name makes ToDictionary throw.
        Input.axes = words.Where(w => w.Length == 2).ToDictionary(w => w[0], w => float.Parse(w[1]));
        // At 0.02 s a frame, "45 ..." covers 0.9 s of game time; a quit drops the remaining
        // frames.
        for (int i = int.Parse(words[0][0]); i > 0 && !Application.quitting; i--, click = null)
        {
            // The click runs before that frame's updates; an empty or unknown name finds no
            // object, so nothing is clicked.
            Find(click?[1] ?? "")?.GetComponent<Button>().onClick();
            SceneManager.Frame();
        }
        return !Application.quitting;
    }

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static string State()
    {
        // Matching is by prefix, so Active("Smoke") also lists copies named "Smoke(Clone)"; the
        // result is empty when none is active.
        string Active(string name) => string.Join(",", SceneManager.objects.Where(g => g.activeSelf && g.name.StartsWith(name)).Select(g => g.name));
        // Only the title builder creates a Radio object, so whether it exists decides which of the
        // two state formats is printed.
        if (Find("Radio") != null)
        {
            return $"{Time.time:F2} Title photo={Active("Photo")} credit={Active("Credit")} radio={Get<AudioSource>("Radio").clip?.name}";
        }
        var (move, gun) = (Get<NewPlayerMovement>("Player"), Get<GunScript>("Gun"));
        var cam = move.playercam.transform;
        // Pitch maps the Euler x from 0..360 into -180..180: 307.1 gives (487.1 % 360) - 180 =
        // -52.9.
        return $"{Time.time:F2} Game pos={move.transform.position} grounded={move.grounded} pitch={(cam.localEulerAngles.x + 180) % 360 - 180:F1} " +
            $"cam={cam.localPosition} gun={gun.transform.localPosition} reticle={gun.reticle.gameObject.activeSelf} bar={gun.ammoreloadbar.color} " +
            $"door={Find("Door") != null} smoke={Active("Smoke")} capture={Get<Text>("CaptureText").text} objective={Get<Text>("Objective 1").color.a:F2}";
    }

    /// <summary>
    /// localPosition is set before parent, and position adds the parent's position, so at is an
    /// offset from the parent when one is given.
    /// </summary>
    static T Add<T>(string name, Vector3 at = default, Transform parent = null) where T : Component, new() =>
        new GameObject(name) { transform = { localPosition = at, parent = parent } }.AddComponent<T>();

    public static GameObject Box(string name, string tag, Vector3 at, Vector3 size, bool trigger = false)
    {
        var box = Add<Collider>(name, at);
        (box.gameObject.tag, box.size, box.isTrigger) = (tag, size, trigger);
        return box.gameObject;
    }

    /// <summary>
    /// Each clip gets a credit object named "Credit " plus the clip's name; of the four buttons,
    /// only campaign and exit get click handlers.
    /// </summary>
    static void Title()
    {
        var music = Add<MusicManager>("Music");
        (music.radio, music.titlephotos) = (Add<AudioSource>("Radio"), new[] { new GameObject("Photo Fort"), new GameObject("Photo Coast") });
        music.clips = new[] { new AudioClip { name = "Harbour", length = 3 }, new AudioClip { name = "Hill", length = 4 } };
        music.clipcredits = music.clips.Select(c => new GameObject("Credit " + c.name)).ToArray();
        var title = Add<TitleScreenButton>("Title");
        (title.SceneName, title.campaign, title.multiplayer, title.options, title.exit) = ("Game", Add<Button>("campaign"), Add<Button>("multiplayer"), Add<Button>("options"), Add<Button>("exit"));
        (title.campaign.onClick, title.exit.onClick) = (title.SceneChange, title.Close);
    }

    static void Game()
    {
        // The ground's top face is at y 0 (centre -0.5, height 1); the player's box, with centre 1
        // and height 2, starts resting on it.
        Box("Ground", "ground", new(0, -0.5f, 0), new(100, 1, 100));
        var player = Box("Player", "Player", new(0, 1, 0), new(1, 2, 1));
        player.layer = 9;
        player.AddComponent<Rigidbody>();
        var move = player.AddComponent<NewPlayerMovement>();
        player.AddComponent<PlayerGravityScript>().gravityScale = 2;
        var cam = Add<Camera>("Camera", new(0, 0.6f, 0), player.transform).gameObject;
        var clamp = cam.AddComponent<CameraClamp>();
        (clamp.view, clamp.UpperRange, clamp.LowerRange) = (cam.GetComponent<Camera>(), 53, -53);
        var gun = Add<GunScript>("Gun", new(0.4f, -0.3f, 0.6f), cam.transform);
        (move.scaler, move.rotatscaler, move.jumpscaler, move.playercam, move.gun) = (5, 20, 300, cam, gun.gameObject);
        (gun.playerview, gun.reticle, gun.ammoreloadbar, gun.shottime, gun.aimSpeed) = (cam, Add<Image>("Reticle"), Add<Image>("ReloadBar"), 2, 10);
        (gun.reloadstart, gun.reloadend, gun.smokeobject) = (new(1, 0, 0, 1), new(0, 1, 0, 1), new GameObject("Smoke"));
        // Taking the smoke template out of the scene list hides it from Find and from the frame
        // loop, so State lists only its copies.
        SceneManager.objects.Remove(gun.smokeobject);
        (gun.defaultPos, gun.aimPos, gun.cameraDefaultPos, gun.cameraAimPos) = (gun.transform.localPosition, new(0, -0.2f, 0.5f), cam.transform.localPosition, new(0, 0.6f, 0.3f));
        (gun.shotsounder, gun.reloadsounder) = (Add<AudioSource>("Gun shot"), Add<AudioSource>("Gun reload"));
        (gun.shotsounder.clip, gun.reloadsounder.clip) = (new AudioClip { name = "shot" }, new AudioClip { name = "reload" });
        Box("Door", "door", new(0, 1.5f, 20), new(2, 3, 0.2f));
        // The zone spans x 4 to 8, so the 1-wide player touches it once the player's centre passes
        // about x 3.49.
        Box("Zone", null, new(6, 1, 0), new(4, 2, 4), true).AddComponent<CaptureZoneScript>().capturerate = Add<Text>("CaptureText");
        var fade = Add<UITextFade>("Objectives");
        (fade.objector1, fade.objector2) = (Add<Text>("Objective 1"), Add<Text>("Objective 2"));
        fade.objector1.color = fade.objector2.color = new(1, 0.8f, 0, 1);
    }
}
