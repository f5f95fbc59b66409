// The scenes the scripts expect, built by name as the engine would load them. Art and sound are
// blank placeholders: sprites with a colour, clips with a name.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps scene names to the builders that World runs at the end of the frame in which LoadLevel
    /// was called. It then stores two originals for Resources.Load; AddResource takes each out of
    /// the running scene, so they get no Start or Update and GameObject.Find cannot see them.
    /// </summary>
    public static void Register()
    {
        World.AddScene("Stats", Stats);
        World.AddScene("MainLevel", MainLevel);
        World.AddScene("BirdFeed", BirdFeed);

        GameObject poof = Sprite("poof", null).gameObject;
        poof.AddComponent<Poof>();
        World.AddResource("poof", poof);

        // The leaf is solid, not a trigger, and has a Rigidbody2D, so each copy falls under
        // gravity from where it is placed.
        GameObject leaf = Body("Leaf", null, "Untagged", false, 0f, 0f);
        leaf.AddComponent<SpriteRenderer>();
        leaf.AddComponent<Rigidbody2D>();
        leaf.AddComponent<Leaf>();
        leaf.AddComponent<Fade>();
        World.AddResource("Leaf", leaf);
    }

    static void Stats()
    {
        // AddComponent sends Awake at once to an active object, so GameManager's Awake runs before
        // the camera, texts and buttons exist. Its Start waits for the first frame, when they all
        // do.
        new GameObject("GameManager").AddComponent<GameManager>();
        Transform camera = MainCamera().transform;
        camera.gameObject.AddComponent<CameraAspect>();
        foreach (string name in new[] { "Score", "BestScore", "Message", "Difficulty" })
        {
            Text(name, camera);
        }
        StatsManager stats = new GameObject("StatsManager").AddComponent<StatsManager>();
        Button("ButtonExtras", camera, stats.LoadBirdFeed);
        // Each listener calls into the StatsManager made just above. The button names are what the
        // click command looks for.
        Button("ButtonPlay", camera, () => stats.LoadLevel("MainLevel"));
        Button("ButtonDifficulty", camera, stats.ChangeDifficulty);
    }

    static void BirdFeed()
    {
        Transform camera = MainCamera().transform;
        ExtrasManager extras = new GameObject("ExtrasManager").AddComponent<ExtrasManager>();
        // The amounts are fixed per button: 15 for time, 5 drops, 1 antidote and 1 life.
        Button("ButtonTime", camera, () => extras.AddTime(15));
        Button("ButtonDrops", camera, () => extras.AddDrops(5));
        Button("ButtonAntidote", camera, () => extras.AddAntidote(1));
        Button("ButtonExtraLives", camera, () => extras.AddLife(1));
        Button("ButtonBack", camera, () => extras.LoadLevel("Stats"));
    }

    static void MainLevel()
    {
        GameObject camera = MainCamera();
        camera.AddComponent<CameraAspect>();
        OverlayControls overlay = camera.AddComponent<OverlayControls>();
        Text("Lives", camera.transform);
        Text("PoopCount", camera.transform);
        Text("AntidoteCount", camera.transform);
        overlay.poopIcon = Sprite("PoopIcon", camera.transform);
        overlay.antidoteIcon = Sprite("AntidoteIcon", camera.transform);

        // LevelManager's Awake runs here, before the player, clouds and canvas are assigned to it
        // below. All of them are set by the time its Start runs in the next frame.
        LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
        Text("Score", level.transform);
        Text("Time", level.transform);
        Transform messages = Text("Messages", level.transform).transform;
        // The four offset texts are children of Messages, and each is kept in a ShadowFont field.
        ShadowFont shadow = messages.gameObject.AddComponent<ShadowFont>();
        shadow.left = Text("MessagesLeft", messages);
        shadow.right = Text("MessagesRight", messages);
        shadow.top = Text("MessagesTop", messages);
        shadow.bottom = Text("MessagesBottom", messages);
        Audio(level.gameObject, "electrified");
        Audio(level.gameObject, "Chirp01");

        // The bird starts at (-4, 0), tagged Player, with a solid collider and a Rigidbody2D, so
        // gravity moves it from the first frame.
        GameObject bird = Body("Player", null, "Player", false, -4f, 0f);
        bird.AddComponent<Rigidbody2D>();
        bird.AddComponent<Animator>();
        // Three AudioSources end up on the bird. GetComponent<AudioSource> returns the first one
        // added, the Chirp01 one.
        Audio(bird, "Chirp01");
        Audio(bird, "flap01");
        Audio(bird, "running");
        Player player = bird.AddComponent<Player>();
        player.sweatSprite = World.Prefab(Sprite("Sweat", null).gameObject);
        player.poopSound = new AudioClip { name = "poop" };
        // Poop is a trigger, so World.Touch sends OnTriggerEnter2D to both sides of any touch with
        // it.
        GameObject poop = Body("Poop", null, "Poop", true, 0f, 0f);
        poop.AddComponent<Rigidbody2D>();
        Poop drop = poop.AddComponent<Poop>();
        drop.splatSound = new AudioClip { name = "splat" };
        drop.barkSounds = new List<AudioClip> { new AudioClip { name = "bark" } };
        drop.manHitSounds = new List<AudioClip> { new AudioClip { name = "manHit" } };
        // It is taken out of the running scene before being handed to the player, so only copies
        // made by Instantiate take part.
        player.poopSprite = World.Prefab(poop);
        level.player = player;
        Button("PoopButton", camera.transform, player.PlayerPoop);

        // Clouds sit at y 3 and x 0 and 6, with kinematic bodies that gravity does not move.
        level.whiteCloud1 = Cloud("WhiteCloud1", 0f);
        level.whiteCloud2 = Cloud("WhiteCloud2", 6f);
        // The lightning cloud has no Rigidbody2D, so it stays where it is placed unless a script
        // moves it.
        level.lightningCloud = Body("LightningCloud", null, "Electric", false, 3f, 4f);
        GameObject canvas = new GameObject("PointsCanvas");
        canvas.AddComponent<GrowCanvas>();
        canvas.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        Text("Points", canvas.transform);
        level._canvas = World.Prefab(canvas);

        Body("Ground", null, "Ground", false, 0f, -5f);
        Transform background = new GameObject("Background").transform;
        // The prefab tile's nextTile points at itself. Because Instantiate copies field values,
        // every copy also refers to this same prefab, as does the one tile placed under
        // Background.
        GameObject next = World.Prefab(Tile());
        next.GetComponent<BackgroundLayer>().nextTile = next;
        GameObject tile = Tile();
        tile.transform.parent = background;
        tile.GetComponent<BackgroundLayer>().nextTile = next;
    }

    // A tile of the scrolling world with its pickups, a person and a dog.
    static GameObject Tile()
    {
        GameObject tile = new GameObject("Tile");
        Scroll scroll = tile.AddComponent<Scroll>();
        scroll.useDifficulty = true;
        scroll.maxScrolls = 2;
        tile.AddComponent<BackgroundLayer>();
        // Pickups are spaced 2 apart from x 2 to x 12, with the dog at 14; only the berry emits
        // leaves.
        Pickup(tile, "Berry", GobbleType.Berry, "10", 2f).emmitLeafs = true;
        Pickup(tile, "Flower", GobbleType.Flower, "20", 4f);
        Pickup(tile, "Grubs", GobbleType.Grubs, "15", 6f);
        // Poison and Enemy get tags of their own; the other pickups keep the Untagged tag that
        // Pickup gives them.
        Pickup(tile, "Poison", GobbleType.Poison, "5", 8f).tag = "Poison";
        Pickup(tile, "Message", GobbleType.Message, "TASTY!", 10f);
        Gobble person = Pickup(tile, "Enemy", GobbleType.Enemy, "50", 12f);
        person.tag = "Enemy";
        person.gameObject.AddComponent<EnemyScroll>();
        Body("Dog", tile.transform, "Dog", false, 14f, -4f);
        return tile;
    }

    static Gobble Pickup(GameObject tile, string name, GobbleType type, string value, float x)
    {
        // Every pickup is a trigger. The enemy stands at y -4 like the dog, and the rest float at
        // y 1.
        GameObject pickup = Body(name, tile.transform, "Untagged", true, x, type == GobbleType.Enemy ? -4f : 1f);
        Gobble gobble = pickup.AddComponent<Gobble>();
        gobble.gobbleType = type;
        gobble.GobbleValue = value;
        gobble.audioClips = new List<AudioClips>();
        return gobble;
    }

    static GameObject Cloud(string name, float x)
    {
        GameObject cloud = Body(name, null, "Cloud", false, x, 3f);
        cloud.AddComponent<Rigidbody2D>().isKinematic = true;
        cloud.AddComponent<EnemyCloud>();
        return cloud;
    }

    static GameObject Body(string name, Transform parent, string tag, bool trigger, float x, float y)
    {
        // x and y are world coordinates, because Transform.position is the world position and
        // setting the parent afterwards leaves it unchanged.
        GameObject body = new GameObject(name) { tag = tag };
        body.transform.position = new Vector3(x, y, 0f);
        body.transform.parent = parent;
        // Every body gets one Collider2D; its trigger flag decides whether World.Touch sends
        // trigger or collision messages.
        body.AddComponent<Collider2D>().isTrigger = trigger;
        return body;
    }

    static GameObject MainCamera()
    {
        // The MainCamera tag is what Camera.main looks for.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        return camera;
    }

    static Text Text(string name, Transform parent)
    {
        GameObject text = new GameObject(name);
        text.transform.parent = parent;
        return text.AddComponent<Text>();
    }

    static void Button(string name, Transform parent, UnityAction click)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = parent;
        button.AddComponent<Button>().onClick.AddListener(click);
    }

    static SpriteRenderer Sprite(string name, Transform parent)
    {
        GameObject sprite = new GameObject(name);
        sprite.transform.parent = parent;
        return sprite.AddComponent<SpriteRenderer>();
    }

    static void Audio(GameObject owner, string clip)
    {
        // Each call adds another AudioSource, with a clip that has only a name.
        owner.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
    }
}
