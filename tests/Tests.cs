using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Example;
using static UnityEngine.GameObject;

// One class, as the stand-in's state is static: each test starts on the example's title scene.
public class Tests
{
    public Tests() => Load();

    static void Play(params string[] lines) => Array.ForEach(lines, line => Run(line));
    static void Game(params string[] lines) => Play(lines.Prepend("1 Esc").ToArray());
    static Transform Camera => Find("Camera").transform;
    static StringWriter Listen()
    {
        var console = new StringWriter();
        Console.SetOut(console);
        return console;
    }

    [Fact]
    public void RadioPicksAPhotoAndATrackWithItsCreditThenPicksAgain()
    {
        var console = Listen();
        Play("1");
        var radio = Get<AudioSource>("Radio");
        Assert.Single(SceneManager.objects, g => g.activeSelf && g.name.StartsWith("Photo"));
        Assert.Equal("Credit " + radio.clip.name, Assert.Single(SceneManager.objects, g => g.activeSelf && g.name.StartsWith("Credit")).name);
        Play($"{radio.clip.length * 50 - 1}");
        Assert.Equal(1, console.ToString().Split("Radio plays").Length - 1);
        Play("1");
        Assert.Equal(2, console.ToString().Split("Radio plays").Length - 1);
    }

    [Theory]
    [InlineData("1 Esc")]
    [InlineData("1 click=campaign")]
    public void EscOrCampaignLoadsTheGame(string line)
    {
        Play(line, "1");
        Assert.True(Get<NewPlayerMovement>("Player").grounded);
    }

    [Fact]
    public void ExitQuits()
    {
        Assert.False(Run("1 click=exit"));
        Application.quitting = false;
    }

    [Fact]
    public void ObjectivesKeepTheirColourFiveSecondsThenFadeToClearWhite()
    {
        Game("243");
        Assert.Equal(new Color(1, 0.8f, 0, 1), Get<Text>("Objective 2").color);
        Play("60");
        Assert.Equal(new Color(1, 1, 1, 0), Get<Text>("Objective 2").color);
    }

    [Fact]
    public void PlayerWalksAlongItsOwnForwardAndRight()
    {
        Game("45 Mouse_X=5", "50 Vertical=1", "1", "50 Horizontal=1", "1");
        Assert.Equal("(5.00, 1.00, -5.00)", Find("Player").transform.position.ToString());
    }

    [Fact]
    public void JumpOnlyFromTheGroundWhileTheGunRisesThenDips()
    {
        Game("1 Jump", "5");
        var (move, gun, body) = (Get<NewPlayerMovement>("Player"), Get<GunScript>("Gun"), Get<Rigidbody>("Player"));
        Assert.False(move.grounded);
        Assert.Equal(-0.2f, gun.defaultPos.y, 4);
        var rising = body.velocity.y;
        Play("1 Jump");
        Assert.True(body.velocity.y < rising);
        Play("50");
        Assert.True(move.grounded);
        Assert.Equal(-0.3f, gun.defaultPos.y, 4);
    }

    [Fact]
    public void PlayerFallsAtItsOwnGravity()
    {
        Game("1 Jump");
        var body = Get<Rigidbody>("Player");
        var rising = body.velocity.y;
        Play("1");
        Assert.False(body.useGravity);
        Assert.Equal(rising - 9.81f * 2 * 0.02f, body.velocity.y, 4);
    }

    [Fact]
    public void MouseAndRightStickTurnTheBodyAndPitchTheCameraUpToSixty()
    {
        Game("90 Horizontal2=5", "10 Mouse_Y=40");
        Assert.Equal("(0.00, 180.00, 0.00) 60.0", $"{Find("Player").transform.localEulerAngles} {Camera.localEulerAngles.x:F1}");
        Play("30 Mouse_X=-3", "20 Vertical2=-40");
        Assert.Equal("(0.00, 144.00, 0.00) 300.0", $"{Find("Player").transform.localEulerAngles} {Camera.localEulerAngles.x:F1}");
    }

    [Fact]
    public void CameraIsTurnedBackInsideItsRange()
    {
        Game("10 Mouse_Y=40");
        Assert.InRange(Camera.rotation.x, 0.449f, 0.45f);
        Play("20 Mouse_Y=-40");
        Assert.InRange(Camera.rotation.x, -0.45f, -0.449f);
    }

    [Fact]
    public void CaptureZoneCountsOnlyWhileThePlayerIsIn()
    {
        Game();
        var crate = Box("Crate", null, new(6, 1, 0), new(1, 1, 1));
        crate.AddComponent<Rigidbody>();
        var text = Get<Text>("CaptureText");
        Play("100");
        Assert.Null(text.text);
        Play("40 Horizontal=1", "100");
        var count = int.Parse(text.text);
        Play("100");
        Assert.Equal(count + 1, int.Parse(text.text));
    }

    [Fact]
    public void FireShootsTheDoorAwayWithSmokeThenReloads()
    {
        var console = Listen();
        Game("1 Fire1", "1", "1 Fire1", "47");
        Assert.Null(Find("Door"));
        Assert.EndsWith("Gun plays shot\nGun plays reload\n", console.ToString());
        Assert.Equal("RGBA(0.50, 0.50, 0.00, 1.00) 1", $"{Get<Image>("ReloadBar").color} {SceneManager.objects.Count(g => g.name == "Smoke(Clone)")}");
        Play("126");
        Assert.Equal("RGBA(0.00, 1.00, 0.00, 1.00) 0", $"{Get<Image>("ReloadBar").color} {SceneManager.objects.Count(g => g.name == "Smoke(Clone)")}");
    }

    [Fact]
    public void AShotAtAnythingButADoorLeavesIt()
    {
        Game("10 Mouse_Y=40", "1 Fire1");
        Assert.NotNull(Find("Ground"));
    }

    [Theory]
    [InlineData("Fire2")]
    [InlineData("ControllerFire2=1")]
    public void AimMovesCameraAndGunToTheirAimPositionsAndHidesTheReticle(string word)
    {
        Game($"60 {word}");
        var gun = Get<GunScript>("Gun");
        Assert.Equal($"{gun.cameraAimPos}{gun.aimPos}False", $"{Camera.localPosition}{gun.transform.localPosition}{Find("Reticle").activeSelf}");
        Play("60");
        Assert.Equal($"{gun.cameraDefaultPos}{gun.defaultPos}True", $"{Camera.localPosition}{gun.transform.localPosition}{Find("Reticle").activeSelf}");
    }

    [Theory]
    [InlineData("LeanLeft", -1)]
    [InlineData("LeanRight", 1)]
    public void LeanStandsTheCameraOutToThatSideUntilLetGo(string button, float x)
    {
        Game($"60 {button}");
        Assert.Equal(x, Camera.localPosition.x, 2);
        Play("60");
        Assert.Equal(0, Camera.localPosition.x, 2);
    }
}
