// The host's part that Unity plays from its scene files: builds the scenes Title and Game on the
// stand-in engine, registers them, and runs frames on a player's typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Shared by both scenes and kept across scene loads because it is static. BuildTitle puts it
    /// into the title controller and BuildGame into the game controller, so volumes set on the
    /// title screen carry into Game. Show lists its parameters after every printed frame.
    /// </summary>
    public static readonly AudioMixer Mixer = new AudioMixer { name = "Mixer" };

    public static void Main()
    {
        // Must run before Load, which calls the builder registered under the scene name and throws
        // KeyNotFoundException for a name that is not registered.
        Register();
        FrameLoop.Load("Title");
        Console.WriteLine(Show());
        string line;
        // The loop ends when a script calls Application.Quit, or when input runs out and ReadLine
        // gives null.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Do(line);
            }
            catch (Exception e) when (e is FormatException || e is NullReferenceException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // The filter catches what a bad command raises. An empty line or a missing word
                // indexes past the split words; an unknown name makes Find or GetComponent give
                // null; a bad number gives FormatException; an unknown key name gives
                // ArgumentException from Enum.Parse. continue skips reprinting the screen.
                Console.WriteLine("? " + line + ": commands are N, click NAME, slide NAME V, mouse F, tap, key NAME, net off, net on");
                continue;
            }
            Console.WriteLine(Show());
        }
    }

    public static void Register()
    {
        FrameLoop.scenes["Title"] = BuildTitle;
        FrameLoop.scenes["Game"] = BuildGame;
    }

    /// <summary>
    /// Returns the first live object with that name in creation order, or null when there is none,
    /// which Do then turns into a NullReferenceException. Among several objects named Coin, only
    /// the oldest is reachable.
    /// </summary>
    public static GameObject Find(string name) => FrameLoop.live.Find(g => g.name == name);

    /// <summary>
    /// Only tap, key and a frame count run frames. click, slide, mouse and net just change state
    /// that the next frame reads.
    /// </summary>
    public static void Do(string command)
    {
        // RemoveEmptyEntries allows several spaces between words. A blank line leaves no words, so
        // words[0] throws.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "click": Find(words[1]).GetComponent<Button>().Click(); break;
            case "slide": Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture); break;
            // The number is a fraction of the screen width, e.g. mouse 0.5 puts the pointer at x
            // 540 of 1080; y and z stay 0.
            case "mouse": Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture) * UnityEngine.Screen.width, 0, 0); break;
            // Fire1 counts as released for exactly one frame, since Run clears buttonsUp and
            // keysDown at its end.
            case "tap": Input.buttonsUp.Add("Fire1"); FrameLoop.Run(); break;
            // The key name must be a KeyCode member, Return or Escape, and it counts as pressed
            // for that one frame only.
            case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(words[1])); FrameLoop.Run(); break;
            // Any word other than off makes the network reachable again.
            case "net": Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
            default:
                // Runs N frames, stopping early once a script quits; 0 or a negative number runs
                // none. E.g. 120 advances Time.time by 2 seconds at timeScale 1.
                for (int i = int.Parse(words[0]); i > 0 && !Application.quit; i--)
                {
                    FrameLoop.Run();
                }
                break;
        }
    }

    /// <summary>
    /// Prints one line per shown component, ordered by live object and then by each object's
    /// component order. A scene reload or a new object therefore changes the order. Plain
    /// Transforms and unmatched components add nothing.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder($"== {FrameLoop.scene}, frame {FrameLoop.frame}\n");
        foreach (GameObject g in FrameLoop.live)
        {
            foreach (Component c in g.components)
            {
                // Text shows its alpha only when it is below 1. The camera line gives the world
                // position of the object that holds the title or follow script.
                screen.Append(c switch
                {
                    Text t => $"{g.name}: \"{t.text}\"{(t.color.a < 1 ? $" alpha {t.color.a:0.00}" : "")}\n",
                    Image i => $"{g.name}: {(i.enabled ? "shown" : "hidden")}, alpha {i.color.a:0.00}\n",
                    Button b => $"[{g.name}] {(b.enabled ? "enabled" : "disabled")}\n",
                    Slider s => $"{g.name}: slider {s.value:0.00}\n",
                    RectTransform r => $"{g.name}: y {r.localPosition.y:0}\n",
                    TitleController or CameraFollow => $"camera {g.transform.position}\n",
                    PlayerController => $"player {g.transform.position}{(g.GetComponent<CharacterController>().isGrounded ? ", grounded" : "")}\n",
                    LerpRotate => $"{g.name} rotation {g.transform.localRotation}\n",
                    _ => ""
                });
            }
        }
        // The StringBuilder becomes a string through +. The mixer line has no trailing newline and
        // shows no parameters until one has been set.
        return screen + "mixer " + string.Join(", ", Mixer.values.Select(p => $"{p.Key} {p.Value:0.##}"));
    }

    /// <summary>
    /// The GameObject constructor adds the object to FrameLoop.live, so whatever a builder makes
    /// joins the scene being loaded.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Gives each component its own new object, named as given.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Click runs the calls in the order given, e.g. Play runs ToGame first and then PlaySound(0).
    /// </summary>
    private static Button Button(string name, Transform parent, params Action[] calls)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddRange(calls);
        return button;
    }

    /// <summary>
    /// Adding the RectTransform replaces the object's default Transform, so the panel's transform
    /// is the RectTransform whose y Show prints. Children parented to it move with it, because
    /// positions add their parents' positions.
    /// </summary>
    private static T Panel<T>(string name, float y, float height) where T : MonoBehaviour, new()
    {
        GameObject g = Make(name);
        RectTransform rect = g.AddComponent<RectTransform>();
        rect.localPosition = new Vector3(0, y, 0);
        rect.sizeDelta = new Vector2(0, height);
        return g.AddComponent<T>();
    }

    private static void BuildTitle()
    {
        GameObject camera = Make("Main Camera");
        // Tilts the camera 30 degrees about the x axis.
        camera.transform.localRotation = Quaternion.AngleAxis(30, new Vector3(1, 0, 0));
        TitleController title = camera.AddComponent<TitleController>();
        camera.AddComponent<AudioSource>().clip = Clip("title music");
        // Sets the controller's non-public instance field named mixer by reflection. If that field
        // is renamed, GetField gives null and SetValue throws during Main's first Load, outside
        // its catch.
        typeof(TitleController).GetField("mixer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(title, Mixer);
        title.speed = 2;
        title.titleLabel = new[] { Add<Text>("Title") };
        title.playLabel = Add<Text>("PlayLabel");
        title.helpImage = new[] { Add<Image>("HelpImage") };
        title.muteButtonImage = new[] { Add<Image>("SoundOn"), Add<Image>("SoundOff") };

        GameObject sound = Make("Sound");
        SoundPlayer player = sound.AddComponent<SoundPlayer>();
        player.sound = new[] { Clip("click") };
        sound.AddComponent<AudioSource>();

        ConfigUI config = Panel<ConfigUI>("ConfigPanel", 500, 400);
        config.speed = 25;
        config.BGMVol = Add<Slider>("BGMVol");
        config.SEVol = Add<Slider>("SEVol");
        LerpRotate gear = Add<LerpRotate>("Gear");
        gear.start = Quaternion.identity;
        gear.end = Quaternion.AngleAxis(90, new Vector3(0, 0, 1));
        // While disabled it is neither started nor updated by FrameLoop.Run until something
        // enables it.
        gear.enabled = false;

        title.titleButton = new[]
        {
            Button("Play", null, title.ToGame, () => player.PlaySound(0)),
            Button("Help", null, title.OnPressHelpButton),
            Button("Mute", null, title.OnPressMuteButton, () => player.PlaySound(0)),
            Button("Config", null, config.SlideIn, gear.StartRotate, () => player.PlaySound(1)),
        };
        // Not kept in titleButton; it is reachable by name only, e.g. with click OK.
        Button("OK", null, title.OnPressOKButton);
        Button("ConfigClose", null, config.SlideOut);
    }

    /// <summary>
    /// A solid tile gets a box collider centred on its position and sized by its scale. A tile that
    /// is not solid only groups its children.
    /// </summary>
    private static GameObject Tile(string name, Transform parent, Vector3 position, Vector3 scale, bool solid)
    {
        GameObject tile = Make(name, parent);
        tile.transform.localPosition = position;
        tile.transform.localScale = scale;
        if (solid)
        {
            tile.AddComponent<Collider>();
        }
        return tile;
    }

    /// <summary>
    /// Coins are size-1 trigger colliders under a CoinHolder child. They don't block Move, but they
    /// raise OnTriggerEnter on the object that moves into them. y and each z are offsets from the
    /// tile's position.
    /// </summary>
    private static void Coins(GameObject tile, float y, params float[] zs)
    {
        Transform holder = Make("CoinHolder", tile.transform).transform;
        foreach (float z in zs)
        {
            GameObject coin = Tile("Coin", holder, new Vector3(0, y, z), new Vector3(1, 1, 1), true);
            coin.tag = "Coin";
            coin.GetComponent<Collider>().isTrigger = true;
        }
    }

    private static void BuildGame()
    {
        Vector3 tileScale = new Vector3(5, 1, 10);
        GameObject flat = Tile("Flat", null, Vector3.zero, tileScale, true);
        Coins(flat, 1, -3, 0, 3);
        GameObject gap = Tile("Gap", null, Vector3.zero, tileScale, false);
        // Front spans z -5 to -1 and Back spans z 2 to 5. That leaves a gap from -1 to 2, over
        // which the three coins hang at height 2.
        Tile("Front", gap.transform, new Vector3(0, 0, -3), new Vector3(5, 1, 4), true);
        Tile("Back", gap.transform, new Vector3(0, 0, 3.5f), new Vector3(5, 1, 3), true);
        Coins(gap, 2, -0.5f, 0.5f, 1.5f);
        // Takes the two tiles and their children out of the scene so they serve only as prefabs.
        // Move checks only live colliders, and Instantiate puts copies back into live.
        FrameLoop.live.Clear();

        GameObject playerObject = Make("Player");
        playerObject.tag = "Player";
        // The controller box is sized by the unit scale, so the player's bottom is at 0.5, which
        // is the top of a tile at y 0 with height 1. Its first downward Move onto such a tile
        // therefore lands and sets isGrounded.
        playerObject.transform.position = new Vector3(0, 1, 0);
        playerObject.AddComponent<CharacterController>();
        PlayerController player = playerObject.AddComponent<PlayerController>();
        player.jumpPower = 8;
        player.speedX = 5;
        player.speedZ = 10;
        player.gravity = 20;
        player.deadEffect = Add<ParticleSystem>("DeadEffect");
        player.jump = Clip("jump");
        player.getCoin = Clip("coin");
        playerObject.AddComponent<AudioSource>();
        playerObject.AddComponent<Renderer>();

        GameObject controllerObject = Make("GameController");
        controllerObject.tag = "GameController";
        GameController game = controllerObject.AddComponent<GameController>();
        CameraFollow follow = Add<CameraFollow>("Main Camera");
        follow.target = playerObject.transform;
        follow.offset = new Vector3(0, 3, -6);
        follow.speed = 5;
        GameObjectList stage = Add<GameObjectList>("Stage");
        stage.startFloorCnt = 3;
        stage.floorCnt = 8;
        stage.floorPrefab = new[] { flat, gap };
        stage.player = playerObject.transform;
        stage.coinProb = 2;

        // The HUD sits at y 0, while the result and store panels start at y 500 like the config
        // panel. Show prints their y as they move.
        GameUI gameUI = Panel<GameUI>("GameUI", 0, 0);
        gameUI.speed = 10;
        Transform hud = gameUI.transform;
        ResultUI result = Panel<ResultUI>("ResultUI", 500, 400);
        Transform panel = result.transform;
        StoreUI store = Panel<StoreUI>("StoreUI", 500, 400);
        Transform shop = store.transform;
        UnityAdsScript ads = Add<UnityAdsScript>("Ads");

        // Labels are parented to the panel transforms so they follow their panel. scoreLabel and
        // bestLabel each hold one label on the HUD and one on the result panel.
        game.coinLabel = new[] { Add<Text>("Coins", hud) };
        game.scoreLabel = new[] { Add<Text>("Score", hud), Add<Text>("ResultScore", panel) };
        game.speedLabel = new[] { Add<Text>("Speed", hud) };
        game.resultLabel = Add<Text>("ResultTitle", panel);
        game.distLabel = Add<Text>("Dist", hud);
        game.bestLabel = new[] { Add<Text>("Best", hud), Add<Text>("ResultBest", panel) };
        game.resultUI = result;
        game.gameUI = gameUI;
        game.playerController = player;
        game.audio = Mixer;

        result.unityAds = ads;
        result.gameController = game;
        result.speed = 25;
        result.player = playerObject.transform;
        result.distLabel = Add<Text>("ResultDist", panel);
        result.coinsLabel = Add<Text>("ResultCoins", panel);
        Button("Ranking", panel, result.OnPressRanking);
        Button("GetCoin", panel, result.OnPressGetCoin);
        // game.SaveValue runs first, then the result panel's handler, in the order listed.
        Button("MainMenu", panel, game.SaveValue, result.OnPressMainMenu);
        Button("Retry", panel, game.SaveValue, result.OnPressRetry);
        Button("Store", panel, store.SlideIn);

        store.speed = 25;
        store.gameController = game;
        store.coinLabel = Add<Text>("StoreCoins", shop);
        store.speedDownLabel = Add<Text>("SpeedDown", shop);
        store.scoreBoostLabel = Add<Text>("ScoreBoost", shop);
        store.updateSpeedAccelerationButtonLabel = Add<Text>("SpeedPrice", shop);
        store.updateScoreMagnificationButtonLabel = Add<Text>("ScorePrice", shop);
        Button("BuySpeed", shop, game.UpdateSpeedAcceleration);
        Button("BuyScore", shop, game.UpdateScoreMagnification);
        Button("StoreClose", shop, store.SlideOut);
    }
}
