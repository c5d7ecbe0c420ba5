/*
 * Drives the example's scenes through Play, which loads a scene, feeds it command strings and
 * counts the lines the game prints, then checks scene objects exposed by Scenes along with Screen,
 * Time and the game mode. Every test begins with Play.Load or Play.StartLevel, and an assembly
 * attribute runs the tests one at a time because engine state is static. A command that ends in a
 * number plays that many seconds, with keys in front or "-" for none; other commands name an
 * action of the example, sometimes with arguments. Until steps frames of Program.FrameTime until
 * its condition holds, failing after 30 seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job of shared/DESIGN.md, each through the example's scenes.
public class JobTests
{
    [Fact]
    public void MainMenuShowsControlsAfterTitleAndTogglesCredits()
    {
        Play.Load("MainMenu");
        // The controls are hidden at 4.5 seconds and shown at 5.2, so they appear somewhere in
        // that window.
        Play.Run("- 4.5");
        Assert.False(Scenes.menuControls.activeSelf);
        Play.Run("- 0.7");
        Assert.True(Scenes.menuControls.activeSelf);
        Play.Run("OpenCreditsPanel");
        Assert.True(Scenes.creditsPanel.activeSelf);
        Play.Run("CloseCreditsPanel");
        Assert.False(Scenes.creditsPanel.activeSelf);
    }

    [Fact]
    public void OptionsListsScreenModesAndAppliesChoices()
    {
        Play.Load("MainMenu");
        Play.Run("- 0.1", "OpenPanel", "SetResolution 1", "SetVolume -20", "SetQuality 4", "SetFullscreen false");
        Assert.Equal(new[] { "1280 x 720", "1600 x 900", "1920 x 1080" }, Scenes.resolutionDropdown.options.Select(o => o.text));
        Assert.True(Scenes.optionsPanel.activeSelf);
        // SetResolution 1 indexes the dropdown's options, whose second entry is 1600 x 900, so
        // Screen reads (1600, 900) with fullscreen turned off separately.
        Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.True(Scenes.audioMixer.GetFloat("MasterVolume", out float volume) && volume == -20);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Play.Run("ClosePanel");
        Assert.False(Scenes.optionsPanel.activeSelf);

        // The current resolution is chosen when the menu opens again; none that matches falls back to 0.
        Play.Load("MainMenu");
        Play.Run("- 0.1");
        Assert.Equal(1, Scenes.resolutionDropdown.value);
        // 1000 x 700 matches no option, which gives index 0. The last line puts back 1920 x 1080
        // because Screen is static and shared with the tests that follow.
        Screen.SetResolution(1000, 700, true);
        Play.Load("MainMenu");
        Play.Run("- 0.1");
        Assert.Equal(0, Scenes.resolutionDropdown.value);
        Screen.SetResolution(1920, 1080, true);
    }

    [Fact]
    public void ButtonsPlayHoverAndClickThroughTheSharedSource()
    {
        Play.Load("MainMenu");
        // 5.5 seconds is past the 5.2 by which the first test saw the controls. Each sound is
        // counted from its own printed line, and the shared ButtonSFXSource is still playing
        // afterwards.
        Play.Run("- 5.5", "PlayHoverSFX", "PlayClickSFX");
        Assert.Equal(1, Play.Count("sound: buttonHover"));
        Assert.Equal(1, Play.Count("sound: buttonClick"));
        Assert.True(GameObject.Find("ButtonSFXSource").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SceneLoaderFadesShowsLoadingTextAndChangesScenes()
    {
        Play.Load("MainMenu");
        Play.Run("- 0.5");
        Assert.Equal(0, Time.timeScale);
        // 1.1 seconds after ChangeScene the loading text shows while MainMenu is still active. The
        // switch to Game comes within the 3 seconds after that.
        Play.Run("- 0.6", "ChangeScene Game", "- 1.1");
        Assert.True(Scenes.loadingText.activeSelf);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Play.Run("- 3");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);

        // ReloadScene restarts Game, so the mode is back at Intro even though V had just ended it.
        Play.Run("- 1.1", "V 0.1", "ReloadScene", "- 1.1");
        Assert.Equal(GameMode.GMode.Intro, Play.Mode);
        // SimpleFadeScene reaches MainMenu within 1.1 seconds, whereas ChangeScene needed longer.
        Play.Run("SimpleFadeScene MainMenu", "- 1.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Play.Run("QuitGame");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void VEndsTheIntro()
    {
        Play.Load("Game");
        // The 1.1 seconds cover the fade-in, after which the intro dialog has played exactly once.
        Play.Run("- 1.1");
        Assert.Equal(1, Play.Count("sound: introDialog"));
        Assert.Equal(GameMode.GMode.Intro, Play.Mode);
        Play.Run("V 0.1");
        Assert.False(Scenes.storyText.activeSelf);
        Assert.False(GameSFXController.instance.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Play.Count("sound: mainMusic"));
        Assert.Equal(GameMode.GMode.Normal, Play.Mode);
    }

    [Fact]
    public void LevelLaysNineZonesAtTheirOffsets()
    {
        Play.Load("Game");
        Play.Run("- 0.1");
        // The xmit zones sit 140 apart at 60, 200 and 340. Each is followed 65 later by three
        // small zones spaced 25 apart, the last of them 25 short of the next xmit zone.
        var offsets = new[] { ("XmitZone1", 60f), ("SmallZone1", 125f), ("SmallZone2", 150f), ("SmallZone3", 175f), ("XmitZone2", 200f),
            ("SmallZone4", 265f), ("SmallZone5", 290f), ("SmallZone6", 315f), ("XmitZone3", 340f) };
        Assert.Equal(9, Scenes.worldZones.transform.childCount);
        // Each zone must be a direct child of WorldZones and sit at exactly that world x.
        Assert.All(offsets, zone => Assert.Equal((Scenes.worldZones.transform, zone.Item2), (GameObject.Find(zone.Item1).transform.parent, GameObject.Find(zone.Item1).transform.position.x)));
    }

    [Fact]
    public void WorldScrollsAndShipMovesWithinBoundsAsTheCameraFollows()
    {
        Play.StartLevel();
        Play.Run("D+W 4");
        Assert.True(Scenes.world.transform.position.x < -40);
        // Four seconds of input would otherwise leave some arbitrary float, so the exact (16, 15)
        // can only come from the ship being held at its bounds.
        Assert.Equal((16f, 15f), (Scenes.player.transform.position.x, Scenes.player.transform.position.y));
        Assert.True(Scenes.cam.transform.position.y > 5);
    }

    [Fact]
    public void AsteroidsSpinEaseAndAreDeletedOffScreen()
    {
        Play.StartLevel();
        Asteroid[] asteroids = Object.FindObjectsOfType<Asteroid>();
        // Every asteroid needs a spinning Rigidbody on itself or below. The first one flagged
        // hasAdditionalMovement is the mover, and one second eases it to within 0.01 of
        // endLocation.
        Assert.All(asteroids, a => Assert.NotEqual(0f, a.GetComponentInChildren<Rigidbody>().angularVelocity.magnitude));
        Asteroid mover = asteroids.First(a => a.hasAdditionalMovement);
        Play.Run("- 1");
        Assert.True(Vector3.Distance(mover.transform.position, mover.endLocation.position) < 0.01f);
        // The mover passes through one asteroid in each of the three xmit zones: one contact a pair, logged by both sides.
        Assert.Equal(6, Play.Count("collision between 2 asteriods"));
        // Once paired, they no longer collide when they meet again.
        Asteroid blocker = asteroids.First(a => a != mover && a.transform.parent == mover.transform.parent && System.Math.Abs(a.transform.position.x - mover.transform.position.x) < 0.01f);
        mover.transform.position = blocker.transform.position;
        Play.Run("- 0.1");
        Assert.Equal(6, Play.Count("collision between 2 asteriods"));

        // After 10 more seconds some asteroids are gone, and every one left is right of x -24.
        Play.Run("- 10");
        Asteroid[] left = Object.FindObjectsOfType<Asteroid>();
        Assert.True(left.Length < asteroids.Length);
        Assert.All(left, a => Assert.True(a.transform.position.x > -24));
    }

    [Fact]
    public void HitsCostLivesAndTheLastOneKills()
    {
        Play.StartLevel();
        // The ship drifts without input until an asteroid hits it. One hit takes health from 1 to
        // 2/3, checked to three decimals, so three hits empty it.
        Play.Until(() => Scenes.healthFill.fillAmount < 1);
        Assert.Equal(1, Play.Count("sound: playerHit"));
        Assert.Equal(2f / 3, Scenes.healthFill.fillAmount, 3);

        // Waiting until Dead takes the other two thirds, and the dead model is then parented under
        // the player.
        Play.Until(() => Play.Mode == GameMode.GMode.Dead);
        Assert.Equal(1, Play.Count("sound: playerDead"));
        Assert.Equal(Scenes.player.transform, GameObject.Find("DeadModel").transform.parent);
        // The game-over panel is still hidden 1.9 seconds after death and shown by 2.1, while the
        // world keeps moving left in between.
        Play.Run("- 1.9");
        Assert.Equal(0, Scenes.healthFill.fillAmount);
        Assert.False(Scenes.gameOverPanel.activeSelf);
        float worldX = Scenes.world.transform.position.x;
        Play.Run("- 0.2");
        Assert.True(Scenes.gameOverPanel.activeSelf);
        Assert.True(Scenes.world.transform.position.x < worldX);
    }

    [Fact]
    public void EnergyRefillsOneASecondAfterALaunch()
    {
        Play.StartLevel();
        Play.LaunchAndPick();
        Play.Until(() => Play.Mode == GameMode.GMode.Normal);
        // Frames that add up to exactly one second still give a point each second.
        for (int i = 0; i < 8; i++)
        {
            Engine.RunFrame(0.25f);
        }
        // Energy gains 0.1 per whole second. Eight frames of 0.25 make 2 seconds, so 0.2 exactly.
        // Then 0.1 + 3 + 2 = 5.1 more seconds give 0.7, and 3.5 more reach 10.6 seconds in all,
        // which fills the bar and plays xmitCharged once.
        Assert.Equal(0.2f, Scenes.energyFill.fillAmount);
        // Below full energy Space launches nothing.
        Play.Run("Space 0.1");
        Assert.Equal(GameMode.GMode.Normal, Play.Mode);
        Play.Run("W 3", "- 2");
        Assert.Equal(0.7f, Scenes.energyFill.fillAmount);
        Assert.Equal(0, Play.Count("sound: xmitCharged"));
        Play.Run("- 3.5");
        Assert.Equal(1f, Scenes.energyFill.fillAmount);
        Assert.Equal(1, Play.Count("sound: xmitCharged"));
        Play.Run("Space 0.1");
        Assert.Equal(GameMode.GMode.Xmit, Play.Mode);
    }

    [Fact]
    public void SpaceLaunchesTheDroneAndTheCameraFollowsThenZoomsOut()
    {
        Play.StartLevel();
        // At full energy Space empties the bar and launches the drone.
        Play.Run("Space 0.1");
        Assert.Equal(GameMode.GMode.Xmit, Play.Mode);
        Assert.Equal(0, Scenes.energyFill.fillAmount);
        Assert.Equal(1, Play.Count("sound: xmitLaunch"));
        XmitDrone drone = Object.FindObjectOfType<XmitDrone>();
        Play.Run("- 3");
        Assert.True(drone.GetReachedPoint());
        // Precision 0 rounds both sides to whole numbers, so the drone stops about 60 ahead of the
        // ship. Two seconds later the view has widened past orthographic size 19.
        Assert.Equal(Scenes.player.transform.position.x + 60, drone.transform.position.x, 0);
        Assert.True(Scenes.cam.transform.position.x > 10);
        Play.Run("- 2");
        Assert.True(Play.Cam.orthographicSize > 19);
    }

    [Fact]
    public void ThreePointsWarpTheShipToTheDroneAndNormalResumes()
    {
        Play.StartLevel();
        Play.Run("Space 0.1");
        // Clicks before the drone stops place no point.
        Play.ClickAt(0, 5);
        Transform holder = GameObject.Find("XmitPointHolder").transform;
        Assert.Equal(0, holder.childCount);
        Play.Until(() => Object.FindObjectOfType<XmitDrone>().GetReachedPoint());
        Vector3 dronePos = Object.FindObjectOfType<XmitDrone>().transform.position;
        // Four clicks are made, but only three points are kept and sounded; the fourth, at (20,
        // 0), adds nothing.
        Play.ClickAt(0, 5);
        Play.ClickAt(15, -5);
        Play.ClickAt(30, 5);
        Play.ClickAt(20, 0);
        Assert.Equal(3, holder.childCount);
        Assert.Equal(3, Play.Count("sound: xmitLocationSelection"));
        Vector3 start = Scenes.player.transform.position;
        // The ship stays where it was for the first 2.4 seconds after the third point.
        Play.Run("- 2.4");
        Assert.Equal(start, Scenes.player.transform.position);

        // The move plays the reached sound four times for three picked points and ends within 1 of
        // where the drone stopped.
        Play.Until(() => Play.Count("Xmit Move Action Complete") == 1);
        Assert.Equal(4, Play.Count("sound: xmitLocationReached"));
        Assert.True(Vector3.Distance(Scenes.player.transform.position, dronePos) <= 1);
        Play.Until(() => Play.Mode == GameMode.GMode.Normal);
        Assert.Equal(0, holder.childCount);
        Assert.Null(Object.FindObjectOfType<XmitDrone>());
        // Back in Normal the camera is reset to x 0 and size 10, with the ship in the leftmost
        // tenth of the view.
        Assert.Equal((0f, 10f), (Scenes.cam.transform.position.x, Play.Cam.orthographicSize));
        Assert.True(Play.Cam.WorldToViewportPoint(Scenes.player.transform.position).x < 0.1f);
        Assert.Equal(1, Play.Count("sound: xmitCooldown"));
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play.StartLevel();
        Play.Run("Escape 0.1");
        Assert.Equal(GameMode.GMode.Pause, Play.Mode);
        Assert.True(Scenes.pausePanel.activeSelf);
        float worldX = Scenes.world.transform.position.x;
        // With the time scale at 0, holding D for a second leaves the world exactly where it was.
        Play.Run("D 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(worldX, Scenes.world.transform.position.x);
        Play.Run("Escape 0.1");
        Assert.Equal(GameMode.GMode.Normal, Play.Mode);
        Assert.False(Scenes.pausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PastTheLastZoneTheEndingPlays()
    {
        Play.StartLevel();
        Play.Run("W 3");
        Play.Until(() => Play.Mode == GameMode.GMode.End);
        // The end is reached by scrolling alone, with the world at x -195 or further.
        Assert.True(Scenes.world.transform.position.x <= -195);
        // A pause holds the ending without starting it again; closing it lets the ending go on.
        Play.Run("Escape 0.1");
        // The camera size is taken during the pause, and it is unchanged a second later. After
        // resuming, 3 seconds widen it past 19 and move the camera right of x 5.
        float size = Play.Cam.orthographicSize;
        Play.Run("- 1");
        Assert.Equal(GameMode.GMode.Pause, Play.Mode);
        Assert.Equal(size, Play.Cam.orthographicSize);
        Play.Run("Escape 0.1", "- 3");
        Assert.False(Scenes.pausePanel.activeSelf);
        Assert.True(Scenes.endingText.activeSelf);
        Assert.Equal(1, Play.Count("sound: endMusic"));
        Assert.True(Play.Cam.orthographicSize > 19);
        Assert.True(Scenes.cam.transform.position.x > 5);
    }
}
