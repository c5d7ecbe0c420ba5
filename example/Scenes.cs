// The host's scenes: MainMenu and Game put together from the game's classes with their
// inspector values. Missing art (models, particles) is an empty GameObject.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes in code each time SceneManager loads them, and keeps static handles to the
/// objects Program.Describe reports; each build overwrites the handles for its scene.
/// </summary>
public static class Scenes
{
    // What the screen shows, kept from the last build of each scene.
    public static GameObject menuControls, creditsPanel, optionsPanel, loadingText;
    public static Dropdown resolutionDropdown;
    // An asset, so it keeps its values from one scene to the next.
    public static readonly AudioMixer audioMixer = new AudioMixer();
    /// <summary>
    /// Set only by BuildGame; Describe reads them only while Game is the active scene.
    /// </summary>
    public static GameObject pausePanel, gameOverPanel, storyText, endingText;
    public static GameObject player, cam, world, worldZones;
    public static Image healthFill, energyFill;

    /// <summary>
    /// Inactive parent of the zone, drone, point and particle templates; RunFrame starts and
    /// updates only behaviours that are active in the hierarchy, so the templates never run.
    /// </summary>
    static GameObject prefabs;
    /// <summary>
    /// Keeps a second Register from adding both scenes again, which would double their build
    /// indices.
    /// </summary>
    static bool registered;

    /// <summary>
    /// Must run before the first scene load, since LoadScene finds scenes by name only among those
    /// added here.
    /// </summary>
    public static void Register()
    {
        if (!registered)
        {
            SceneManager.AddScene("MainMenu", BuildMainMenu);
            SceneManager.AddScene("Game", BuildGame);
            registered = true;
        }
    }

    /// <summary>
    /// A null parent leaves the object at the root; the position is local, so for example a zone's
    /// asteroids move with their zone.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// A clip is only a name here; AudioSource prints that name when the clip plays.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    // A panel with its buttons; in MainMenu each button plays the hover and click sounds.
    static GameObject Panel(string name, GameObject parent, bool withSounds, params string[] buttons)
    {
        GameObject panel = Make(name, parent);
        foreach (string button in buttons)
        {
            GameObject go = Make(button, panel);
            go.AddComponent<Button>();
            // Game's panels pass false, so only MainMenu buttons get ButtonSFX.
            if (withSounds)
            {
                ButtonSFX sfx = go.AddComponent<ButtonSFX>();
                sfx.hoverSFX = Clip("buttonHover");
                sfx.clickSFX = Clip("buttonClick");
            }
        }
        return panel;
    }

    static void AddSceneLoader(GameObject canvas)
    {
        // loadingText is overwritten by each scene build, so Describe always shows the current
        // scene's copy.
        loadingText = Make("LoadingText", canvas);
        Image loadingImage = Make("LoadingImage", loadingText).AddComponent<Image>();
        // The loading text and the fade image both start hidden; SceneLoader gets references to
        // them below.
        loadingText.SetActive(false);
        GameObject fade = Make("FadeImage", canvas);
        Image fadeImage = fade.AddComponent<Image>();
        fade.SetActive(false);
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        loader.loadingTextBox = loadingText;
        loader.loadingImage = loadingImage;
        loader.imageGameObject = fade;
        loader.imgToFade = fadeImage;
        // Rises linearly from 0 at time 0 to 1 at time 1 and is held flat outside that range.
        loader.animCurve = AnimationCurve.Linear(0, 0, 1, 1);
    }

    /// <summary>
    /// Runs from SceneManager.LoadPending after every earlier object has been destroyed.
    /// </summary>
    static void BuildMainMenu()
    {
        Make("ButtonSFXSource").AddComponent<AudioSource>();
        GameObject canvas = Make("Canvas");
        menuControls = Panel("MenuControls", canvas, true, "PlayButton", "OptionsButton", "CreditsButton", "QuitButton");
        creditsPanel = Panel("CreditsPanel", canvas, true, "CloseCreditsButton");
        optionsPanel = Panel("OptionsPanel", canvas, true, "CloseOptionsButton");
        // The dropdown sits under OptionsPanel, so it is hidden whenever that panel is.
        resolutionDropdown = Make("ResolutionDropdown", optionsPanel).AddComponent<Dropdown>();
        AddSceneLoader(canvas);

        MainMenuController menu = Make("MainMenuController").AddComponent<MainMenuController>();
        menu.CreditsPanel = creditsPanel;
        menu.mainMenuPanelControls = menuControls;

        // Options writes to the shared audioMixer, so a volume set here survives a trip to Game
        // and back and is still read by Describe.
        Options options = Make("Options").AddComponent<Options>();
        options.audioMixer = audioMixer;
        options.resolutionDropdown = resolutionDropdown;
        options.optionsPanel = optionsPanel;
    }

    // An asteroid root that spins, with a child that holds the collision parts.
    static Asteroid MakeAsteroid(GameObject zone, float x, float y)
    {
        // Placed at (x, y) relative to its zone.
        GameObject root = Make("Asteroid", zone, x, y);
        Asteroid asteroid = root.AddComponent<Asteroid>();
        // The collider and Rigidbody are on the child, while the root carries Asteroid.
        GameObject body = Make("AsteroidBody", root);
        body.AddComponent<AsteroidCollision>();
        body.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        body.AddComponent<Rigidbody>();
        return asteroid;
    }

    // Each zone opens with an asteroid on the centre line; an xmit zone's last column holds one
    // that eases down through another to its end location.
    static GameObject MakeZone(string name, float length, float[] heights, float flip)
    {
        // Zones hang under the inactive prefabs object, so they stay idle as templates.
        GameObject zone = Make(name, prefabs);
        for (int i = 0; i < heights.Length; i++)
        {
            // Asteroid i goes at x = 5 + 8i, y = heights[i] × flip; the six xmit heights give x 5,
            // 13, …, 45, and flip -1 mirrors them across the centre line.
            MakeAsteroid(zone, 5 + i * 8, heights[i] * flip);
        }
        // Only the 65-long xmit zones pass this check; the 25-long small zones keep just their two
        // asteroids, at x 5 and 13.
        if (length > 25)
        {
            // For length 65, the mover starts at (62, 8·flip) and its end location is (62,
            // -8·flip); the asteroid added at (62, 0) lies between them.
            Asteroid mover = MakeAsteroid(zone, length - 3, 8 * flip);
            mover.hasAdditionalMovement = true;
            mover.endLocation = Make("EndLocation", zone, length - 3, -8 * flip).transform;
            MakeAsteroid(zone, length - 3, 0);
        }
        return zone;
    }

    static void BuildGame()
    {
        prefabs = Make("Prefabs");
        // Deactivated before any template is added, so none of their behaviours start.
        prefabs.SetActive(false);
        GameObject drone = Make("XmitDrone", prefabs);
        drone.AddComponent<XmitDrone>();
        GameObject point = Make("XmitPoint", prefabs);
        GameObject deathParticle = Make("DeathParticle", prefabs);
        GameObject deadModel = Make("DeadModel", prefabs);
        // The first height of each list is 0, so every zone opens on the centre line.
        float[] xmitHeights = { 0, 6, -6, 3, -3, 8 };
        float[] smallHeights = { 0, 4 };

        GameObject canvas = Make("Canvas");
        // Game's panels pass false, so their buttons get no ButtonSFX.
        pausePanel = Panel("PausePanel", canvas, false, "ResumeButton", "RestartButton", "MenuButton");
        gameOverPanel = Panel("GameOverPanel", canvas, false, "RetryButton", "MenuButton");
        storyText = Make("StoryText", canvas);
        endingText = Make("EndingText", canvas);
        healthFill = Make("HealthFill", canvas).AddComponent<Image>();
        energyFill = Make("EnergyFill", canvas).AddComponent<Image>();
        AddSceneLoader(canvas);

        GameMode gameMode = Make("GameMode").AddComponent<GameMode>();
        // The round begins in Intro mode.
        gameMode.mode = GameMode.GMode.Intro;
        gameMode.pausePanel = pausePanel;
        gameMode.gameOverPanel = gameOverPanel;

        GameObject sfxObject = Make("GameSFXController");
        sfxObject.AddComponent<AudioSource>();
        GameSFXController sfx = sfxObject.AddComponent<GameSFXController>();
        sfx.playerHitSFX = Clip("playerHit");
        sfx.playerDeadSFX = Clip("playerDead");
        sfx.xmitLocationSelectionSFX = Clip("xmitLocationSelection");
        sfx.xmitCompleteSFX = Clip("xmitComplete");
        sfx.xmitLocationReachedSFX = Clip("xmitLocationReached");
        sfx.xmitCooldownSFX = Clip("xmitCooldown");
        sfx.xmitChargedSFX = Clip("xmitCharged");
        sfx.xmitLaunchSFX = Clip("xmitLaunch");
        sfx.xmitDroneReachedDestination = Clip("xmitDroneReachedDestination");
        sfx.introDialog = Clip("introDialog");

        // One music source is shared: Intro gets it with mainMusic already set, and Ending gets
        // the same source along with endMusic.
        AudioSource music = Make("Music").AddComponent<AudioSource>();
        music.clip = Clip("mainMusic");
        Intro intro = Make("Intro").AddComponent<Intro>();
        intro.storyText = storyText;
        intro.mainMusic = music;

        world = Make("World");
        world.AddComponent<MoveWorld>();
        // Zones hang under World, so moving World carries every zone with it; Describe reports
        // World's x and the zone count.
        worldZones = Make("WorldZones", world);
        LevelCreator levelCreator = Make("LevelCreator").AddComponent<LevelCreator>();
        levelCreator.worldZones = worldZones;
        // Each zone kind has two variants, the second mirrored by flip -1.
        levelCreator.xmitZonePrefabs = new List<GameObject> { MakeZone("XmitZone", 65, xmitHeights, 1), MakeZone("XmitZone", 65, xmitHeights, -1) };
        levelCreator.smallZonePrefabs = new List<GameObject> { MakeZone("SmallZone", 25, smallHeights, 1), MakeZone("SmallZone", 25, smallHeights, -1) };

        // The camera sits at z -10 with orthographic size 10; Describe prints both its position
        // and its size.
        cam = Make("Main Camera", null, 0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 10;
        MoveCamera moveCamera = cam.AddComponent<MoveCamera>();

        // The player starts at x -12, inside the movement bounds of ±16 on x.
        player = Make("Player", null, -12, 0);
        GameObject model = Make("Model", player);
        GameObject trail = Make("Trail", player);
        // Two units ahead of the player.
        GameObject launchPoint = Make("LaunchPoint", player, 2, 0);
        GameObject playerCollider = Make("PlayerCollider", player);
        // A 2 × 1 × 1 box on a child object that also carries PlayerCollision.
        playerCollider.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
        playerCollider.AddComponent<PlayerCollision>();
        moveCamera.player = player;
        moveCamera.world = world;

        Movement movement = player.AddComponent<Movement>();
        // Bounds run from -16 to 16 on x and from -15 to 15 on y.
        movement.boundaries = new Boundary { xMin = -16, xMax = 16, yMin = -15, yMax = 15 };
        movement.moveCamera = moveCamera;
        PlayerStats stats = player.AddComponent<PlayerStats>();
        stats.healthFill = healthFill;
        stats.energyFill = energyFill;
        stats.baseModel = model;
        stats.particleTrail = trail;
        stats.deathParticle = deathParticle;
        stats.deadModel = deadModel;
        XmitMove xmitMove = player.AddComponent<XmitMove>();
        xmitMove.cam = cam;
        FireXmit fireXmit = player.AddComponent<FireXmit>();
        fireXmit.xmitPrefab = drone;
        fireXmit.launchPosition = launchPoint.transform;
        fireXmit.xmitMove = xmitMove;
        fireXmit.moveCamera = moveCamera;

        // Clicks land on this plane just behind the play field.
        GameObject xmitPlane = Make("XmitPlane", null, 0, 0, 2);
        // 2000 × 400 and 0.1 thick; when the mouse ray hits this box, RunFrame sends OnMouseOver
        // to the plane's components, which is how XmitMovementInputReturn receives clicks.
        xmitPlane.AddComponent<BoxCollider>().size = new Vector3(2000, 400, 0.1f);
        XmitMovementInputReturn pointInput = xmitPlane.AddComponent<XmitMovementInputReturn>();
        pointInput.pointPrefab = point;
        pointInput.xmitMovementPointHolder = Make("XmitPointHolder");
        pointInput.xmitMove = xmitMove;

        // A tall, thin box at x -22, left of the player's bound at -16.
        GameObject deletion = Make("OffWorldScreenDeletion", null, -22, 0);
        deletion.AddComponent<BoxCollider>().size = new Vector3(1, 400, 3);
        deletion.AddComponent<OffWorldScreenDeletion>();

        Ending ending = Make("Ending").AddComponent<Ending>();
        ending.EndingText = endingText;
        // The big ship starts at x 60, far right of the player.
        ending.bigShip = Make("BigShip", null, 60, 0);
        ending.player = player;
        ending.world = world;
        ending.endMusic = Clip("endMusic");
        ending.musicSource = music;
    }
}
