/*
 * Drives the example through its command lines and checks the text it prints. Each test instance
 * redirects the console to its own writer and loads the title scene, so every test begins from a
 * freshly built scene. Play feeds the '|'-separated lines to Run in order and returns everything
 * printed, followed by the final State, which the checks search.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example;

// One class: the stand-in's state is static.
public class Tests
{
    readonly StringWriter console = new();
    public Tests()
    {
        Console.SetOut(console);
        Load();
    }

    string Play(string lines)
    {
        Array.ForEach(lines.Split('|'), line => Run(line));
        // The writer holds all output since construction, so sound lines such as "Gun shot plays
        // shot" come before the state.
        return console + State();
    }

    /// <summary>
    /// The expected text only has to appear somewhere in the output, so a fragment such as "1.62,
    /// 0.00) grounded=False" can start in the middle of a field.
    /// </summary>
    [Theory]
    [InlineData("1 Esc|1", "Game pos=(0.00, 1.00, 0.00) grounded=True")]
    [InlineData("1 click=campaign|1", "Game pos=(0.00, 1.00, 0.00) grounded=True")]
    [InlineData("1 Esc|45 Mouse_X=5|50 Vertical=1|1|50 Horizontal=1|1", "pos=(5.00, 1.00, -5.00)")]
    [InlineData("1 Esc|1|1 Jump|5|1 Jump|1", "1.62, 0.00) grounded=False pitch=0.0 cam=(0.00, 0.60, 0.00) gun=(0.40, -0.22")]
    [InlineData("1 Esc|1|1 Jump|5|50", "1.00, 0.00) grounded=True pitch=0.0 cam=(0.00, 0.60, 0.00) gun=(0.40, -0.30")]
    [InlineData("1 Esc|90 Horizontal2=5|50 Vertical=1|1|10 Mouse_Y=40", "-5.00) grounded=True pitch=-52.9")]
    [InlineData("1 Esc|90 Horizontal2=5|10 Vertical2=-40", "pitch=52.9")]
    [InlineData("1 Esc|40 Horizontal=1|200|40 Horizontal=-1|200", "capture=2 ")]
    [InlineData("1 Esc|1 Fire1|1|1 Fire1|47", "bar=RGBA(0.50, 0.50, 0.00, 1.00) door=False smoke=Smoke(Clone) ")]
    [InlineData("1 Esc|1 Fire1|1|1 Fire1", "Gun shot plays shot\nGun reload plays reload\n")]
    [InlineData("1 Esc|1 Fire1|175", "bar=RGBA(0.00, 1.00, 0.00, 1.00) door=False smoke= ")]
    [InlineData("1 Esc|10 Mouse_Y=40|1 Fire1|10", "1.00, 0.00) grounded=True")]
    [InlineData("1 Esc|60 Fire2", "cam=(0.00, 0.60, 0.30) gun=(0.00, -0.20, 0.50) reticle=False")]
    [InlineData("1 Esc|60 ControllerFire2=1|60", "cam=(0.00, 0.60, 0.00) gun=(0.40, -0.30, 0.60) reticle=True")]
    [InlineData("1 Esc|60 LeanLeft", "cam=(-1.00, 0.60, 0.00)")]
    [InlineData("1 Esc|60 LeanRight|60", "cam=(0.00, 0.60, 0.00)")]
    public void Plays(string lines, string state) => Assert.Contains(state, Play(lines));

    [Fact]
    public void RadioPicksAPhotoAndATrackThenPicksAgain()
    {
        Assert.Matches("photo=Photo \\w+ credit=Credit (\\w+) radio=\\1$", Play("1"));
        // Length × 50 frames covers the whole track, for example 4 s becomes 200 frames of 0.02 s;
        // after that, two "plays" lines are expected.
        Run($"{Get<AudioSource>("Radio").clip.length * 50}");
        Assert.Equal(2, console.ToString().Split("plays").Length - 1);
    }

    [Fact]
    public void ExitQuits()
    {
        Assert.False(Run("1 click=exit"));
        // quitting is static, so it is reset here; otherwise every later Run would stop at once.
        Application.quitting = false;
    }

    [Fact]
    public void ObjectivesFadeToClearWhiteAfterFiveSeconds()
    {
        Play("1 Esc|244");
        Assert.Equal(new Color(1, 0.8f, 0, 1), Get<Text>("Objective 2").color);
        Play("60");
        Assert.Equal(new Color(1, 1, 1, 0), Get<Text>("Objective 2").color);
    }

    [Fact]
    public void PlayerFallsAtItsOwnGravityNotTheBodys()
    {
        Assert.Contains("pos=(0.00, 1.77, 0.00)", Play("1 Esc|1|1 Jump|10"));
        Assert.False(Get<Rigidbody>("Player").useGravity);
    }

    [Fact]
    public void SomethingElseInTheZoneLeavesTheCountAlone()
    {
        Play("1 Esc");
        // A box added after the scene is built joins it immediately, because each GameObject adds
        // itself to the scene list.
        Box("Crate", null, new(6, 1, 0), new(1, 1, 1)).AddComponent<Rigidbody>();
        Assert.Contains("capture= ", Play("100"));
        Play("40 Horizontal=1");
        Box("Crate", null, new(6, 1, 1), new(1, 1, 1)).AddComponent<Rigidbody>();
        Assert.Contains("capture=2 ", Play("200"));
    }
}
