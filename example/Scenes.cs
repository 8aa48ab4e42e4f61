// The start's part of the engine: the three scenes, built in code from the game's own classes as
// the scene files would hold them. Art is a blank placeholder: plain objects, three blank materials.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The four tables line up by index: slot n starts with cap n and cloth n switched on.
    /// </summary>
    static readonly Color[] caps = { Color.red, Color.blue, Color.green, Color.yellow };
    static readonly string[] capNames = { "Red", "Blue", "Green", "Yellow" };
    static readonly Color[] cloths = { Color.white, Color.black, new Color(0.5f, 0.5f, 0.5f), new Color(1, 0.5f, 0) };
    static readonly string[] clothNames = { "White", "Black", "Grey", "Orange" };

    /// <summary>
    /// The keys must match the names given to LoadScene. Engine.Load runs these builders with
    /// loading set, so Awake waits until the whole scene exists.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Scenes/Story"] = story;
        Engine.scenes["Scenes/MainMenu"] = menu;
        Engine.scenes["Level1"] = level;
    }

    /// <summary>
    /// SetParent keeps local values, so x, y and z are offsets from the parent; with no parent the
    /// object is a root.
    /// </summary>
    static GameObject obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Every call makes a fresh object that holds just this component besides its Transform.
    /// </summary>
    static T add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        return obj(name, parent, x, y, z).AddComponent<T>();
    }

    static Renderer worker(string name, GameObject parent)
    {
        var renderer = add<Renderer>(name, parent);
        // Three separate Material instances, so each slot can be set on its own.
        renderer.materials = new[] { new Material(), new Material(), new Material() };
        return renderer;
    }

    static Text text(string name, GameObject parent, string value = "")
    {
        var text = add<Text>(name, parent);
        text.text = value;
        return text;
    }

    static AudioClip clip(string name, float length = 1f)
    {
        return new AudioClip { name = name, length = length };
    }

    /// <summary>
    /// Engine.Set writes fields by name, as a scene file would; a name that StoryClick does not
    /// declare makes GetField return null and Set throw a NullReferenceException.
    /// </summary>
    static void story()
    {
        var canvas = obj("Story");
        var story = canvas.AddComponent<StoryClick>();
        Engine.Set(story, "upperText", text("Upper", canvas));
        Engine.Set(story, "middleText", text("Middle", canvas));
        Engine.Set(story, "lowerText", text("Lower", canvas));
    }

    static void menu()
    {
        obj("Logo").AddComponent<MenuLogo>();
        var sound = add<SoundManager>("Sound");
        sound.isMenu = true;
        sound.titleTheme = clip("titleTheme");
        // The first source added carries the title theme; the second is left without a clip.
        sound.gameObject.AddComponent<AudioSource>().clip = sound.titleTheme;
        sound.gameObject.AddComponent<AudioSource>();

        var main = add<UIMain>("Lobby");
        main.startingScreen = obj("Starting", main.gameObject);
        // The starting screen is built hidden.
        main.startingScreen.SetActive(false);
        for (int n = 0; n < 4; n++)
        {
            // Slots are 4 units apart on x: Slot1 at 0, Slot2 at 4, Slot3 at 8, Slot4 at 12.
            var slot = add<UIPlayerSelect>("Slot" + (n + 1), main.gameObject, n * 4);
            main.players[n] = slot;
            slot.open = obj("Panel", slot.gameObject);
            // Team sits at y 2 and Cloth at y 1 inside the panel, giving paths such as
            // "Lobby/Slot1/Panel/Team/Red".
            slot.team = add<ToggleGroup>("Team", slot.open, 0, 2);
            slot.yourColor = add<ToggleGroup>("Cloth", slot.open, 0, 1);
            for (int i = 0; i < 4; i++)
            {
                // i == n turns on one toggle per group: for Slot2 (n = 1) that is Blue and Black.
                toggle(capNames[i], slot.team.gameObject, i, caps[i], i == n);
                toggle(clothNames[i], slot.yourColor.gameObject, i, cloths[i], i == n);
            }
            slot.cursor = obj("Cursor", slot.open);
            slot.cursor.AddComponent<RectTransform>();
            slot.worker = worker("Worker", slot.open).gameObject;
            var ready = toggle("Ready", slot.open, 0, Color.white, false);
            // setReady is added first, so on every change it runs before the level check.
            ready.onValueChanged.AddListener(slot.setReady);
            ready.onValueChanged.AddListener(value => main.checkIfLoadLevel());
            slot.ready = ready.gameObject;
            // The whole panel starts hidden; its toggles cannot be clicked until something
            // activates it.
            slot.open.SetActive(false);
        }
    }

    /// <summary>
    /// The toggle sits at x = index inside its group, 40 by 40. isOn is set before toggle returns,
    /// so listeners attached afterwards, like those on Ready, are not triggered by this first
    /// value.
    /// </summary>
    static Toggle toggle(string name, GameObject group, int index, Color color, bool on)
    {
        var go = obj(name, group, index);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
        var toggle = go.AddComponent<Toggle>();
        toggle.colors.normalColor = color;
        toggle.isOn = on;
        return toggle;
    }

    static void level()
    {
        var sound = add<SoundManager>("Sound");
        sound.gameObject.AddComponent<AudioSource>();
        sound.plop = clip("plop");
        sound.magnetBegin = clip("magnetBegin", 0.5f);
        sound.magnetLoop = clip("magnetLoop");
        sound.magnetStrong = clip("magnetStrong");
        add<Camera>("Camera", null, 0, 20);
        // The 40 by 1 by 40 box is centred at y -0.5, so its top face lies at y 0.
        add<BoxCollider>("Floor", null, 0, -0.5f).size = new Vector3(40, 1, 40);

        var players = add<PlayersManager>("Players");
        for (int i = 0; i < 4; i++)
            players.spawnPosition[i] = obj("Spawn" + (i + 1), null, i % 2 == 0 ? -5 : 5, 1, i < 2 ? -5 : 5).transform;
        // The built player is taken out of the scene, so only copies made from playerPrefab ever
        // run.
        players.playerPrefab = Engine.Prefab(player());

        var displayA = text("ScoreA", null, "0");
        // ScoreA covers spawns 0 and 1, both at z -5; ScoreB covers 2 and 3 at z 5.
        displayA.gameObject.AddComponent<ScoreDisplay>().spawnIDs = new[] { 0, 1 };
        var displayB = text("ScoreB", null, "0");
        displayB.gameObject.AddComponent<ScoreDisplay>().spawnIDs = new[] { 2, 3 };
        // Both texts start disabled, so show lists them without their text.
        displayA.enabled = displayB.enabled = false;

        var scores = add<ScoreManager>("Scores", null, 0, 10);
        scores.oneMemberPosition = new Vector2(6, 4);
        scores.twoMemberPosition = new Vector2(6, 3);
        var one = obj("Panel1");
        panel(one);
        text("Score", one);
        // The one-member panel holds one walker; the two-member panel below holds one walker in
        // each of p1 and p2 and shares a single Score text.
        scores.prefabMember1 = Engine.Prefab(one);
        var two = obj("Panel2");
        panel(obj("p1", two));
        panel(obj("p2", two));
        text("Score", two);
        scores.prefabMember2 = Engine.Prefab(two);

        var speed = obj("SpeedUpEffect");
        speed.AddComponent<SpeedUpEffect>();
        var stronger = obj("StrongerEffect");
        stronger.AddComponent<MagnetStrongerPickupEffect>();
        stronger.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        var wider = obj("WiderEffect");
        var widerEffect = wider.AddComponent<MagnetWiderPickupEffect>();
        widerEffect.lineLeft = obj("Left", wider);
        widerEffect.lineRight = obj("Right", wider);
        widerEffect.magnetSprite = obj("Magnet", wider);
        widerEffect.spreadSpeed = 90;
        // Pickups float at y 1 around the origin: Stun at x -2, SpeedUp at x 2, Stronger at z -2,
        // Wider at z 2; only Stun has no effect object.
        pickup("Stun", Pickup.PickUpType.DebuffStun, 2, null, -2, 0);
        pickup("SpeedUp", Pickup.PickUpType.SpeedUp, 1.5f, Engine.Prefab(speed), 2, 0);
        pickup("Stronger", Pickup.PickUpType.StrongerMagnet, 2, Engine.Prefab(stronger), 0, -2);
        pickup("Wider", Pickup.PickUpType.WiderMagnet, 2, Engine.Prefab(wider), 0, 2);

        add<Roller>("RollerLeft", null, -8, 0.5f, 8);
        add<Roller>("RollerRight", null, 8, 0.5f, -8);
        for (int i = 0; i < 3; i++)
        {
            // Blocks sit at x -3, 0 and 3 on z 3; their Rigidbody is what lets a Magnet reach
            // them, since its pull and push act on every Rigidbody found.
            var block = add<BoxCollider>("Block" + (i + 1), null, i * 3 - 3, 0.5f, 3).gameObject;
            block.AddComponent<Rigidbody>();
        }
    }

    static void panel(GameObject parent)
    {
        worker("worker-v1.3", obj("Walker", parent));
        text("Kills", parent);
        text("Deaths", parent);
    }

    static void pickup(string name, Pickup.PickUpType type, float value, GameObject effect, float x, float z)
    {
        // The third coordinate given to add is z, so the pickup's x and z come from the caller and
        // its height is fixed at 1.
        var pickup = add<Pickup>(name, null, x, 1, z);
        pickup.gameObject.AddComponent<BoxCollider>();
        Engine.Set(pickup, "_type", type);
        Engine.Set(pickup, "_pickUpModifier", value);
        Engine.Set(pickup, "_effect", effect);
    }

    static GameObject player()
    {
        var root = obj("Player");
        root.tag = "Player";
        root.AddComponent<BoxCollider>();
        var player = root.AddComponent<Player>();
        // Magnet.Start finds Player on this object and the MagnetVisual below it
        // (Player/MagnetBody/Visual); both are added here before any frame runs.
        root.AddComponent<Magnet>();
        player.worker = worker("Worker", root).gameObject;

        var body = obj("MagnetBody", root, 0, 0, 1);
        // Magnet skips this body and the root's own when it pushes or pulls, so a player's magnet
        // never moves itself.
        player.magnetRigidbody = body.AddComponent<Rigidbody>();
        // The connected anchor matches MagnetBody's local offset of one unit ahead on z.
        body.AddComponent<HingeJoint>().connectedAnchor = new Vector3(0, 0, 1);
        var visual = obj("Visual", body);
        add<LineRenderer>("Left", visual);
        add<LineRenderer>("Right", visual);
        var magnetVisual = visual.AddComponent<MagnetVisual>();
        Engine.Set(magnetVisual, "_magnetMiddle", new Material());
        Engine.Set(magnetVisual, "_speedOutwards", 2f);
        Engine.Set(magnetVisual, "_speedX", 1f);
        Engine.Set(magnetVisual, "_distanceBetweenRays", 0.5f);
        Engine.Set(magnetVisual, "_startSkip", 1f);

        var rope = add<Rope>("Rope", root);
        Engine.Set(rope, "a", root.transform);
        Engine.Set(rope, "b", body.transform);

        var stun = obj("StunEffect");
        var effect = stun.AddComponent<StunEffect>();
        Engine.Set(effect, "_speedStars", 180f);
        // With stars at 0, 120 and 240 degrees, the three are spread evenly around the circle.
        Engine.Set(effect, "_angleStar2", 120f);
        Engine.Set(effect, "_angleStar3", 240f);
        for (int i = 1; i <= 3; i++)
            Engine.Set(effect, "_star" + i, obj("Star" + i, stun).transform);
        // The stun effect is built at root level and then taken out as a prefab, so it lives only
        // in copies that PlayerPickUp makes.
        Engine.Set(root.AddComponent<PlayerPickUp>(), "_stunEffect", Engine.Prefab(stun));
        return root;
    }
}
