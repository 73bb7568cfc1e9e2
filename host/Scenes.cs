/*
 * Builds the game's scenes in code. Register names physics layers 8 to 11 and maps each scene name
 * to a builder that SceneManager runs when that name loads. Each builder creates objects with
 * Make, attaches the game's components and fills their public fields with fixed numbers; the small
 * helpers return the object or component so one line builds one piece. Base is the largest: camera
 * and stats, castle, inactive prefabs, spawners, soldiers, pickups and floor, then the canvas from
 * Canvas, whose MainMenuController Dressing then fills with the grounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The game's four scenes, built in code from its own classes with plain values and blank placeholder art.
public static class Scenes
{
    public static void Register()
    {
        string[] layers = { "Floor", "Castle", "Health", "Arrow Modifier" };
        // Floor becomes layer 8, Castle 9, Health 10 and Arrow Modifier 11; the builders set those
        // numbers directly (floor 8, castle 9, Health Donor 10, Arrow Modifier 11), so reordering
        // this array changes what they mean.
        for (int i = 0; i < layers.Length; i++) LayerMask.SetLayerName(8 + i, layers[i]);
        // Program.Start loads "Entrance RBO" unless --scene names another of these four.
        SceneManager.Register("Entrance RBO", Entrance);
        SceneManager.Register("Language Selector", Language);
        SceneManager.Register("Base", Base);
        SceneManager.Register("0", Level);
    }

    // The objects that live through the scene loads (loading screen, sound players, soundtrack, ads), then the splash.
    public static void Entrance()
    {
        GameObject loading = Make("Loading").With<Canvas>();
        loading.AddComponent<LoadingScript>().loadingPanel = Text(loading, "Panel", "loading...").gameObject;
        // Clips gives one clip per name, in order, each one second long.
        Sound<ArrowSoundScript>("Arrow Sound").arrowClip = Clips("arrow 1", "arrow 2");
        Sound<BonusSoundScript>("Bonus Sound").arrowClip = Clips("bonus turn", "bonus get");
        ChickenSoundScript chicken = Sound<ChickenSoundScript>("Chicken Sound");
        chicken.chickenClip = Clips("cluck");
        chicken.explodeClip = Clips("explosion");
        Sound<EnemySoundScript>("Enemy Sound").hurtClip = Clips("enemy hurt");
        Sound<ScoreSoundScript>("Score Sound").pointEarnedClip = Clips("point earned");
        Sound<TargetSoundScript>("Target Sound").hurtClip = Clips("castle hurt");
        UISoundEffectScript ui = Sound<UISoundEffectScript>("UI Sound");
        // Indexes 0, 1 and 2 follow the order of the names.
        AudioClip[] clips = Clips("mouse down", "mouse up", "level finished");
        ui.mouseDownClip = clips[0];
        ui.mouseUpClip = clips[1];
        ui.levelFinishedClip = clips[2];
        AudioClip[] tracks = Clips("track 1", "track 2");
        // Both tracks are set to 30 seconds, overriding the one second Clips gives them.
        tracks[0].length = tracks[1].length = 30;
        Sound<SoundtrackScript>("Soundtrack").audioClip = tracks;
        Make("Ads").AddComponent<AdsScript>();
        // With returns the GameObject, so the logo text lands under the Entrance object, next to
        // its canvas and script.
        Text(Make("Entrance").With<Canvas>().With<EntranceScript>(), "Logo", "logo");
    }

    public static void Language()
    {
        GameObject root = Make("Language").With<Canvas>().With<LanguageChooserScript>();
        Text(root, "EN", "English");
        Text(root, "FR", "Francais");
        Text(root, "MG", "Malagasy");
    }

    // A level: the GameController canvas and a spawner under one root.
    public static void Level()
    {
        GameObject root = Make("Level"), canvas = Make("Canvas", root).With<Canvas>();
        GameController gc = canvas.AddComponent<GameController>();
        // Inactive from the start, so Program's show command skips it until something turns it on.
        Text(canvas, "Level Name", "").gameObject.SetActive(false);
        Text(Make("Pause Panel", canvas), "Continue", "continue");
        Text(canvas, "Pause Button", "pause");
        gc.loadingPanel = Text(canvas, "Loading", "loading...").gameObject;
        gc.blank = Make("Blank", canvas);
        Make("Spawner", root).AddComponent<SpawnerScript>();
    }

    // Made in the order their Awake needs: MainMenuController's Awake calls on the stats, castle, spawners
    // and soldiers, and the credits call on the menu.
    public static void Base()
    {
        // Starts at (0, 12, -25) pitched 20 degrees, the same pose as the Menu camera point made
        // in Canvas.
        GameObject cam = Make("Main Camera", null, 0, 12, -25).With<Camera>();
        cam.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(20, 0, 0);
        // StatScript's Awake sets its instance; 1, 20 and 2 stay as starting values until InitStat
        // finds saved ones.
        StatScript stat = Make("Stats").AddComponent<StatScript>();
        stat.damage = 1;
        stat.health = 20;
        stat.armor = 2;

        GameObject castle = Make("Castle").With<BoxCollider>().With<Animator>(), body = Make("Body", castle);
        castle.tag = "Target";
        castle.layer = 9;
        TargetHealthScript ths = castle.AddComponent<TargetHealthScript>();
        // Three prices, one for each of the three numbered models made under Body below.
        ths.price = new[] { 0, 0, 500 };
        body.transform.localScale = new Vector3(3, 3, 3);
        GameObject directions = Make("Chicken Directions", castle);
        for (int i = 0; i < 3; i++)
        {
            GameObject model = Make("Model", Make(i.ToString(), body));
            Make("HighLight Red", model);
            Make("HighLight Blue", model);
            // The three chicken directions sit at x = -4, 0 and 4, twelve units ahead of the
            // castle.
            Make(i.ToString(), directions, 4 * i - 4, 0, 12);
        }

        // Prefabs sleep under an inactive root.
        GameObject prefabs = Make("Prefabs");
        // With the root inactive, every object under it is inactive in the hierarchy, so none of
        // their Awake or Update runs until a copy is activated.
        prefabs.SetActive(false);
        // One slider prefab is shared by every unit Unit builds.
        Slider slider = Make("Enemy Slider", prefabs).AddComponent<Slider>();
        // The score popup is looked up (GetComponentInChildren) before it is cloned, so it waits outside the
        // inactive root and the canvases, where its clip does not run.
        GameObject armour = Make("Armour", prefabs).With<Animator>(), popup = Make("Score Popup");
        Text(armour, "Text", "");
        Text(popup, "Text", "");
        // With no flag, ClipEvents counts only while the popup sits under a Canvas; as a root it
        // never reaches Remove.
        ClipEvents end = popup.AddComponent<ClipEvents>();
        end.target = popup.AddComponent<RemoveScript>();
        end.method = "Remove";
        end.length = 1;
        ths.hpSliderPrefab = Make("Castle Slider", prefabs).AddComponent<Slider>();
        ths.armorImagePrefab = armour;
        ths.DamagedImage = Make("Damaged", prefabs).AddComponent<Image>();

        // Two attacks at speed 2 with a 0.3 second damage time; having attacks, it gets an
        // Animator.
        EnemyMovementScript enemy = Unit(prefabs, "Enemy", "Enemy", slider, popup, 2, 2, 0.3f);
        enemy.moveNumber = 2;
        enemy.moveSpeed = new float[] { 3, 4 };
        enemy.multipleBody = true;
        GameObject bodies = Make("Body", enemy.gameObject);
        // Two bodies: body 0 with speed 3 and health 2, body 1 with speed 2.5 and health 3.
        for (int i = 0; i < 2; i++)
        {
            EnemySpeedScript speed = Make(i.ToString(), bodies).AddComponent<EnemySpeedScript>();
            speed.speed = 3 - i * 0.5f;
            speed.health = 2 + i;
        }
        EnemyMovementScript boss = Unit(prefabs, "Boss", "Enemy", slider, popup, 0, 3, 0.6f); // legacy Animation
        // Zero attacks in Unit means no Animator, so the boss's clips go on an Animation component
        // instead.
        boss.gameObject.AddComponent<Animation>();
        boss.move = Anim("boss move", 1);
        boss.idle = Anim("boss idle", 1);
        boss.hurt = Anim("boss hurt", 0.4f);
        boss.die = Anim("boss die", 1.5f);
        boss.attack = new[] { Anim("boss attack", 1.2f) };
        // One entry, as attack holds one clip.
        boss.damageTimeBis = new[] { 0.9f };
        boss.GetComponent<NavMeshAgent>().speed = 2;
        EnemyHealthScript bossHealth = boss.GetComponent<EnemyHealthScript>();
        bossHealth.hp = 8;
        bossHealth.armor = 2;
        bossHealth.armorImagePrefab = armour;
        EnemyMovementScript flyer = Unit(prefabs, "Flyer", "Enemy", slider, popup, 1, 1, 0.2f);
        flyer.attackOnce = true;
        flyer.GetComponent<NavMeshAgent>().speed = 5;
        flyer.GetComponent<EnemyHealthScript>().hp = 3;
        EnemyMovementScript soldier = Unit(prefabs, "Soldier", "Soldier", slider, popup, 1, 1, 0.3f);
        soldier.isSoldier = true;
        Box(Make("Sight", soldier.gameObject).With<PlayerDetectorScript>(), 30, 3, 30, true);

        // Flying takes layer, model count, width and length: the arrow is on layer 0 with three
        // models and a 0.3 by 2 by 0.3 trigger.
        GameObject arrow = Flying(prefabs, "Arrow", 0, 3, 0.3f, 2).With<ArrowsScript>();
        arrow.tag = "Arrow";
        GameObject chicken = Flying(prefabs, "Chicken", 0, 0, 2, 2).With<ChickenScript>();
        Make("Death", chicken);
        // Layer 10 is Health and layer 11 is Arrow Modifier, from Register.
        GameObject donor = Flying(prefabs, "Health Donor", 10, 3, 2, 2).With<HealthDonnorScript>();
        GameObject modifier = Flying(prefabs, "Arrow Modifier", 11, 6, 2, 2).With<ArrowModifierScript>();

        SpawnerScript spawner = Make("Spawner").AddComponent<SpawnerScript>();
        spawner.baseEnemy = enemy.gameObject;
        // specialEnemies, deathCount and fromSky have one entry per special enemy: the boss with 5
        // and false, the flyer with 8 and true.
        spawner.specialEnemies = new[] { boss.gameObject, flyer.gameObject };
        spawner.deathCount = new[] { 5, 8 };
        spawner.fromSky = new[] { false, true };
        GameObject simple = Make("Simple", spawner.gameObject), sky = Make("Sky", spawner.gameObject);
        // Ground points at x = -6, 0 and 6, z = 25; the two sky points sit ten units up at x = -10
        // and 10.
        for (int i = 0; i < 3; i++) SpawnPoint(simple, 6 * i - 6, 0, 25);
        for (int i = 0; i < 2; i++) SpawnPoint(sky, 20 * i - 10, 10, 25);

        // Soldiers come out at the spot of the lane (a counting trigger) with most enemies.
        GameObject soldiers = Make("Soldiers"), lanes = Make("Lanes", soldiers), spots = Make("Spawner", soldiers);
        soldiers.AddComponent<CastleSoldierScript>().soldier = soldier.gameObject;
        lanes.AddComponent<EnemyCounter>().indexHasMostEnemy = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            Make(i.ToString(), spots, 1.2f * i - 1.2f, 0, 4);
            // Stop spots at x = -1.2, 0 and 1.2 near the castle; lane triggers at x = -3.6, 0 and
            // 3.6, eleven units further out.
            Box(Make(i.ToString(), lanes, 3.6f * i - 3.6f, 0, 15).With<EnemyChildCounter>(), 3, 4, 4, true);
        }

        // Pickups cross the field along z = 8, a stray one dies in a killer zone at the far side.
        HealthSpawnerScript hss = Make("Health Spawner").AddComponent<HealthSpawnerScript>();
        hss.healthDonnors = donor;
        hss.arrowsModifier = modifier;
        for (int i = 0; i < 2; i++)
        {
            // Point 0 sits at x = -30 turned to yaw 90, facing +x, and point 1 at x = 30 turned to
            // -90, facing -x; the killers at x = -40 and 40 lie past the far side of each
            // crossing.
            Make(i.ToString(), hss.gameObject, 60 * i - 30, 2, 8).transform.rotation = Quaternion.Euler(0, 90 - 180 * i, 0);
            Box(Make("Health Killer", null, 80 * i - 40, 2, 8).With<HealthKillerScript>(), 2, 10, 40, true);
        }

        MouseKillerScript mouse = Make("Mouse Killer").AddComponent<MouseKillerScript>();
        mouse.arrows = arrow;
        mouse.chickens = chicken;
        // At y = -0.5 with a box one unit tall, the floor's top is at y = 0, where units and
        // points stand.
        GameObject floor = Make("Floor", null, 0, -0.5f, 0);
        floor.layer = 8;
        floor.tag = "Floor Collider";
        Box(floor, 200, 1, 200, false);

        // Canvas comes first because Dressing writes ground objects into the MainMenuController it
        // returns.
        Dressing(Canvas(cam, ths));
    }

    static MainMenuController Canvas(GameObject cam, TargetHealthScript ths)
    {
        GameObject canvas = Make("Canvas").With<Canvas>(), points = Make("Camera Points");
        MainMenuController mmc = canvas.AddComponent<MainMenuController>();
        ScoreScript score = canvas.AddComponent<ScoreScript>();
        // Point sets world position and pitch; Menu matches the camera's starting pose.
        mmc.baseCameraPosition = Point(points, "Menu", 0, 12, -25, 20);
        mmc.playCameraPosition = Point(points, "Play", 0, 30, -18, 60);
        mmc.castleCameraPosition = Point(points, "Castle", 0, 6, -12, 15);
        mmc.baseCamera = cam.transform;
        mmc.THS = ths;

        GameObject menu = mmc.mainMenuPanelObject = Make("Main Menu", canvas);
        // Each Lang entry is a language code and a word joined by "/".
        Lang(Text(menu, "Play", "Play"), "EN/Play", "FR/Jouer", "MG/Milalao");
        Lang(Text(menu, "Credits", "Credits"), "EN/Credits", "FR/Generique");
        Lang(Text(menu, "Castle", "Castle"), "EN/Castle", "FR/Chateau", "MG/Trano");
        Lang(Text(menu, "Quit", "Quit"), "EN/Quit", "FR/Quitter", "MG/Hivoaka");
        Text(menu, "Video", "video").gameObject.AddComponent<VideoAdsScript>();
        // Program's type command finishes the touch keyboard, whose text KeyboardScript can take
        // into this field.
        Make("Name", menu).With<InputField>().With<KeyboardScript>();
        Text(menu, "Link", "website").gameObject.AddComponent<LinkScript>().url = "https://example.com";

        GameObject hud = mmc.castleCanvasObject = Make("HUD", canvas), gauge = Make("Soldiers", hud);
        GameObject starter = Make("Starter", hud).With<Animator>();
        // Once the Animator's "start" bool has stayed on for 3 seconds, ClipEvents calls
        // LaunchSpawner on StarterScript; turning the flag off resets the count.
        ClipEvents count = starter.AddComponent<ClipEvents>();
        count.target = starter.AddComponent<StarterScript>();
        count.flag = "start";
        count.method = "LaunchSpawner";
        count.length = 3;
        score.scoreTxt = Text(hud, "Score", "0");
        score.multipleTxt = Text(hud, "Multiple", "x1");
        ths.SoldierPanelImage = gauge.AddComponent<Image>();
        ths.SoldierPanelText = Text(gauge, "Count", "0");
        ths.levelText = Text(hud, "Level", "1");
        ths.levelSlider = Make("Experience", hud).AddComponent<Slider>();
        ths.experiencePanelAnimator = ths.levelSlider.gameObject.AddComponent<Animator>();
        GameObject stats = ths.attributePointPanelObject = Make("Stats", hud).With<Animator>().With<AddStatScript>();
        GameObject damage = Make("Damage", stats), health = Make("Health", stats), armor = Make("Armor", stats);
        ths.attributePointText = Text(stats, "Points", "");
        ths.damageText = Text(damage, "Value", "");
        ths.damageStepText = Text(damage, "Step", "");
        ths.healthText = Text(health, "Value", "");
        ths.healthStepText = Text(health, "Step", "");
        ths.armorText = Text(armor, "Value", "");
        ths.armorStepText = Text(armor, "Step", "");

        mmc.pauseButtonObject = Text(canvas, "Pause Button", "pause").gameObject;
        GameObject pause = mmc.pausePanelObject = Make("Pause Panel", canvas);
        Text(pause, "Continue", "continue");
        Text(pause, "Restart", "restart");
        Text(pause, "Menu", "menu");
        GameObject over = score.gameOverPanel = Make("Game Over", hud);
        score.levelScoreText = Text(over, "Score", "");
        score.nextRankText = Text(over, "Next Rank", "");
        score.RestartButtonObject = Text(over, "Restart", "restart").gameObject;
        score.BackButtonObject = Text(over, "Menu", "menu").gameObject;
        // Twelve ranks with twelve score thresholds; for example rank 3, Knight, sits at 2500.
        string[] ranks = { "Peasant", "Archer", "Squire", "Knight", "Captain", "Baron", "Viscount", "Count", "Marquis", "Duke", "Prince", "King" };
        int[] gauges = { 0, 500, 1000, 2500, 5000, 10000, 25000, 50000, 100000, 250000, 500000, 1000000 };
        GameObject menuRanks = Make("Rank", menu), overRanks = Make("Rank", over);
        // Writes index i of three arrays on ScoreScript, so each needs at least twelve slots
        // before this runs.
        for (int i = 0; i < 12; i++)
        {
            score.mainRanksObject[i] = Text(menuRanks, i.ToString(), ranks[i]).gameObject;
            score.ranksObject[i] = Text(overRanks, i.ToString(), ranks[i]).gameObject;
            score.scoreGauge[i] = gauges[i];
        }

        GameObject shop = mmc.changeCastlePanel = Make("Castle Shop", canvas);
        mmc.highScoreText = Text(shop, "High Score", "");
        mmc.castlePricePanel = Make("Price", shop);
        mmc.castlePriceText = Text(mmc.castlePricePanel, "Text", "");
        mmc.useCastleButton = Make("Use", shop);
        mmc.useCastleButtonImage = mmc.useCastleButton.AddComponent<Image>();
        mmc.useCastleButtonText = Text(mmc.useCastleButton, "Text", "use");
        mmc.closeCastleButton = Text(canvas, "Close Castle", "close").gameObject;
        mmc.adsErrorPanel = Text(canvas, "Ads Error", "the video could not be loaded").gameObject;
        // Hidden until an ad error turns it on.
        mmc.adsErrorPanel.SetActive(false);

        // The credits roll up, far from the field, until "End Credits" meets the panel's trigger.
        GameObject credits = mmc.creditsPanelObject = Make("Credits Panel", canvas, -5000);
        // A trigger box 2000 by 20 by 50 covers the panel, 5000 units left of the field.
        Box(credits, 2000, 20, 50, true);
        mmc.CS = credits.AddComponent<CreditsScript>();
        Make("Background", credits);
        GameObject roll = Text(credits, "Credits", "credits").gameObject;
        GameObject end = Text(roll, "End Credits", "thanks for playing").gameObject;
        end.transform.localPosition = new Vector3(0, -100, 0);
        // A solid box on End Credits, 100 units below the roll's start, is what meets the panel's
        // trigger.
        Box(end, 10, 10, 10, false);

        GameObject talk = Make("Talk", canvas);
        talk.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 40);
        talk.AddComponent<TalkScript>().debutTalk = new[]
        {
            "Defend the castle!/They come from the north./Move the pointer on the field to shoot them, touch the castle to send a chicken."
        };
        talk.AddComponent<Animator>();
        Text(talk, "Text", "");
        // AddComponent returns the GyroRotateScript, so its textTest gets the Gyro text, while
        // MouseRotateScript goes on the same Tilt object.
        Make("Tilt", null, 0, 0, -8).With<MouseRotateScript>().AddComponent<GyroRotateScript>().textTest = Text(canvas, "Gyro", "");
        Text(canvas, "Log", "").gameObject.AddComponent<LogTextScript>();
        return mmc;
    }

    // The play and main grounds, the water, boat and decor, each with its one-shot script.
    static void Dressing(MainMenuController mmc)
    {
        GameObject main = mmc.mainGroundObject = Make("Main Ground");
        // The assignment returns the new Play Ground, which becomes the parent of Banners.
        Make("Banners", mmc.playGroundObject = Make("Play Ground"));
        // The MeshFilter is added before WaterPlaneGenerator, which needs it; Program's where
        // command reads this mesh's heights.
        GameObject water = Make("Water", null, 0, -1, 0).With<MeshFilter>();
        water.AddComponent<WaterPlaneGenerator>().size = 200;
        water.AddComponent<MakeSomeNoise>();
        Make("Boat", main, 20, -1, -10).With<Animator>().With<BoatAnimScript>();
        GameObject decor = Make("Decor", main).With<ShadowSwitcherScript>();
        // Three rocks at x = -15, 0 and 15, thirty units out.
        for (int i = 0; i < 3; i++) Make("Rock", decor, 15 * i - 15, 0, 30).With<Renderer>().AddComponent<DecorHeightScript>().b = 5;
        Make("Shadow", Make("Tree", main, -12, 0, 5).With<BlobShadowScript>().With<ChangeStatusByPlatformScript>()).With<Projector>();
        Make("Web Only", main).AddComponent<ChangeStatusByPlatformScript>().enable = true;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        // worldPositionStays false keeps the local values, so the following line places the object
        // relative to its parent, or in the world when there is none.
        if (parent) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Returns the GameObject, not the component, so adds can chain; a line ends in AddComponent
    /// when it needs the component itself.
    /// </summary>
    static GameObject With<T>(this GameObject g) where T : Component, new()
    {
        g.AddComponent<T>();
        return g;
    }

    static Text Text(GameObject parent, string name, string text)
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static void Lang(Text text, params string[] entries) => text.gameObject.AddComponent<LanguageScript>().txt = entries;

    /// <summary>
    /// A root object with an AudioSource, and the sound script on the same object.
    /// </summary>
    static T Sound<T>(string name) where T : Component, new() => Make(name).With<AudioSource>().AddComponent<T>();

    /// <summary>
    /// Every clip is one second long until changed.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => System.Array.ConvertAll(names, n => new AudioClip { name = n, length = 1 });

    static AnimationClip Anim(string name, float length) => new AnimationClip { name = name, length = length };

    static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static Transform Point(GameObject parent, string name, float x, float y, float z, float pitch)
    {
        Transform t = Make(name, parent).transform;
        // World position and pitch, not local; under a parent at the origin the two agree.
        t.position = new Vector3(x, y, z);
        t.rotation = Quaternion.Euler(pitch, 0, 0);
        return t;
    }

    static void SpawnPoint(GameObject parent, float x, float y, float z)
        => Make(parent.transform.childCount.ToString(), parent, x, y, z).With<SpawnerChildScript>().With<Renderer>().With<MeshFilter>();

    // An enemy or a soldier, with an Animator when it has attacks: movement before health (its body sets the hp before the
    // health's Init), a hitbox with the unit's tag and a detector in front.
    static EnemyMovementScript Unit(GameObject parent, string name, string tag, Slider slider, GameObject popup,
        int attacks, float attackSpeed, float damageTime)
    {
        // The hitbox's centre is 1.5 units up, at mid height of a 3-unit-tall box.
        GameObject u = Make(name, parent), hit = Make("Hitbox", u, 0, 1.5f, 0);
        EnemyMovementScript em = u.AddComponent<EnemyMovementScript>();
        if (attacks > 0) u.AddComponent<Animator>();
        EnemyHealthScript eh = u.With<NavMeshAgent>().With<Rigidbody>().AddComponent<EnemyHealthScript>();
        em.numberOfAttack = attacks;
        em.attackSpeed = attackSpeed;
        // Both damage times take the same value.
        em.damageTime = new[] { damageTime, damageTime };
        // Both fields share one empty array, and units with no moves keep none; the enemy and boss
        // assign new arrays rather than writing into it.
        em.moveSpeed = em.damageTimeBis = new float[0];
        em.attack = new AnimationClip[0];
        em.deathTime = 1;
        eh.hpSlider = slider;
        eh.scoreObtained = popup.transform;
        eh.hpSliderPositionY = 3;
        hit.tag = tag;
        Box(hit, 2, 3, 2, true);
        // The detector sits one unit in front, at the hitbox's height.
        Box(Make("Detector", u, 0, 1.5f, 1).With<EnemyDetectorScript>(), 1.5f, 3, 1.5f, true);
        return em;
    }

    // Arrows, chickens and pickups: a rigidbody, a trigger box and a Body with numbered models.
    static GameObject Flying(GameObject parent, string name, int layer, int models, float width, float length)
    {
        GameObject g = Make(name, parent).With<Rigidbody>();
        g.layer = layer;
        // Width sets both x and z, length the height.
        Box(g, width, length, width, true);
        GameObject body = Make("Body", g);
        for (int i = 0; i < models; i++) Make(i.ToString(), body);
        return g;
    }
}
