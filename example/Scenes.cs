// The game's two scenes, built in code in place of the engine's scene files (which are not
// written here): every object that the scripts' fields name, made once and shared, named after the
// field. The tests load these same scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by name: O makes every object on first use and shares it afterwards, C adds a
/// component at most once, and Wire points script fields at the objects their names give, so two
/// fields with one name share one object.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Build index of the level scene; the main menu is registered with 1.
    /// </summary>
    public const int LevelScene = 2;

    /// <summary>Fields that name, under another name, an object that another field names.</summary>
    static readonly Dictionary<string, string> alias = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        { "levelSelectionPannel", "LevelSelection" }, { "GameTypePannel", "GameType" }, { "Players", "Player" },
        { "carTarget", "Player" }, { "target", "Player" }, { "imagefadeout", "imgFadeOut" }, { "levelComp", "LevelComplete" },
        { "controlerPanel", "controler" }, { "controlerPlay", "controler" }, { "flyyButton", "flyBtn" }, { "_score", "_FailScore" },
    };

    /// <summary>
    /// Each builder clears this, so names resolve only within the scene being built; the comparer
    /// ignores case, so the mainMenu and MainMenu fields, or ItemSelection and Itemselection, name
    /// one object.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

    public static void Register()
    {
        Engine.AddScene("MainMenu", 1, MainMenu);
        Engine.AddScene("Level", LevelScene, Level);
    }

    static void MainMenu()
    {
        named.Clear();
        var levels = C<LevelSelection>("LevelSelection");
        // BtnLevel1 to BtnLevel11 and BtnLocked1 to BtnLocked11 are children of LevelSelection;
        // only the level buttons get a Button.
        levels.BtnLevels = Many("BtnLevel", 11, 1, levels.gameObject);
        levels.BtnLocked = Many("BtnLocked", 11, 1, levels.gameObject);
        Array.ForEach(levels.BtnLevels, b => b.AddComponent<Button>());
        // GameTypePannel and levelSelectionPannel are aliases, so they are the same GameType and
        // LevelSelection objects that MainMenuScript gets.
        Wire(levels, "BtnClickClip pleaseWaitPannel GameTypePannel levelSelectionPannel MessagePannel mainMenu ScoreCoin");

        var items = C<ItemSelectionMain>("ItemSelection");
        // A first index of 0 gives Item0 to Item3, index-aligned with PricesList: Item0 is free
        // and Item3 costs 2000; Off below hides Item1 to Item3.
        items.ItemsList = Many("Item", 4, 0, items.gameObject);
        items.PricesList = new[] { 0, 500, 1000, 2000 };
        Wire(items, "BtnClickClip MainMenu GameType Itemselection btnUnloack btnPlay priceImg noMoney LockImage btnUnlockAll TotalCoins Price");

        Wire(C<MainMenuScript>("MainMenuScript"), "BtnClickClip helpScreen MainMenu exit_Panel rate_Us_Panel GameType ItemSelection " +
            "LevelSelection NoInternetConnect privacyPolicy BtnRateUs BtnRemoveAds TotalCoins language Store SoundONobj SoundOffobj playerPopUp");
        C<StoreHandler>("Store");
        C<GetSplashLink>("GetSplashLink");
        C<MyIAPManager>("MyIAPManager");
        C<ShowAds>("ShowAds");
        Off("helpScreen exit_Panel rate_Us_Panel GameType ItemSelection LevelSelection NoInternetConnect privacyPolicy BtnRateUs " +
            "language Store pleaseWaitPannel MessagePannel noMoney Item1 Item2 Item3 priceImg btnUnloack LockImage");
    }

    static void Level()
    {
        named.Clear();
        var player = O("Player");
        // The same object is what the Players, carTarget and target aliases name.
        player.tag = "Player";
        O("playerChild", player);
        // These parts become children at the player's position, since O zeroes a new child's local
        // position.
        foreach (var part in "bulet_emit shootpart waterPart waterTang HitParticle HitPoint EnemyHit".Split(' '))
        {
            O(part, player);
        }
        // Gun0 to Gun2 hang under the player and are shared below by levelManager.Guns and
        // GunSelection.Guns.
        var guns = Many("Gun", 3, 0, player);
        foreach (var t in new[] { typeof(Animator), typeof(Rigidbody), typeof(CapsuleCollider), typeof(BasicBehaviour), typeof(MoveBehaviour),
            typeof(FlyBehaviour), typeof(PlayerHealth), typeof(bulletScript), typeof(quenchFire) })
        {
            player.AddComponent(t);
        }
        // mainCam carries the ThirdPersonOrbitCam that BasicBehaviour.GetCamScript reads through
        // playerCamera.
        player.GetComponent<BasicBehaviour>().playerCamera = C<ThirdPersonOrbitCam>("mainCam").transform;
        C<Animator>("mainCam");

        var gm = C<GameManager>("GameManager");
        var lm = C<levelManager>("levelManager");
        lm.Levels = Many("Level", 11);
        lm.spawningPoints = Many("spawn", 11);
        lm.canvasHint = Many("canvasHint", 11);
        // A null first slot makes the index equal the level number: mainParticle[3] is
        // mainParticle3.
        lm.mainParticle = new GameObject[1].Concat(Many("mainParticle", 11)).ToArray();
        // newCam and cam objects are created here as children of their level, e.g. newCam3 under
        // Level3, before anything else names them.
        lm.newCam = lm.Levels.Select((l, i) => O("newCam" + (i + 1), l)).ToArray();
        lm.cam = lm.Levels.Select((l, i) => O("cam" + (i + 1), l)).ToArray();
        for (int i = 0; i < 11; i++)
        {
            // Spawn points lie 100 apart on x: spawn1 at (100, 0, 0), spawn11 at (1100, 0, 0).
            lm.spawningPoints[i].transform.position = new Vector3(100 * (i + 1), 0, 0);
            lm.newCam[i].AddComponent<CamForward>().carTarget = lm.spawningPoints[i].transform;
            lm.Levels[i].AddComponent<MapMarker>().enabled = false;
        }
        lm.Guns = guns;
        lm.selectGun = guns[0];
        // Players, controlerPanel and levelComp are aliases for Player, controler and
        // LevelComplete; a field of a component type gets that component, added if missing.
        Wire(lm, "Players playerChild mainPanel levelFail ObjectivePanel controlerPanel playBtn countEnemy playerH mainCam times accident " +
            "count levelComp CFCanvas stickHint _scoreCoin _FailScore waterPart C2 C3 C4");
        // accident was set by the Wire above; its police object is among those hidden at the end.
        Wire(lm.accident, "police");

        // Two enemies on each combat level: one in firing range of the spawn point, one out of it.
        var enemyBullet = Prefab<enemyBullet>("enemyBullet");
        // Levels 1, 3 and 7 get no enemies; level 3 gets the fires below.
        foreach (int level in new[] { 2, 4, 5, 6, 8, 9, 10, 11 })
        {
            for (int k = 1; k <= 2; k++)
            {
                var enemy = O("Enemy" + level + "_" + k, lm.Levels[level - 1]);
                enemy.tag = "Enemy";
                // The position is set after parenting, in world space: with spawn2 at (200, 0, 0),
                // Enemy2_1 stands at (200, 0, 20) and Enemy2_2 at (200, 0, 40), 20 and 40 units
                // away against a distanceValue of 30.
                enemy.transform.position = lm.spawningPoints[level - 1].transform.position + new Vector3(0, 0, 20 * k);
                var ai = enemy.AddComponent<AICont>();
                ai.player = player.transform;
                ai.bilt_emit = O("bilt_emit" + level + "_" + k, enemy);
                ai.bilts = enemyBullet;
                ai.fore = 1000;
                ai.distanceValue = 30;
                enemy.AddComponent<EnemyHealth>().hitPark = O("hitPark" + level + "_" + k, enemy);
                enemy.AddComponent<Animator>();
                enemy.AddComponent<BoxCollider>();
                enemy.AddComponent<NavMeshAgent>().stoppingDistance = 10;
                Off("hitPark" + level + "_" + k);
            }
        }
        for (int k = 1; k <= 2; k++)
        {
            // fire1 and fire2 go under Level3 (index 2), tagged fireoff, each with a collider.
            var fire = O("fire" + k, lm.Levels[2]);
            fire.tag = "fireoff";
            fire.AddComponent<BoxCollider>();
        }

        var health = player.GetComponent<PlayerHealth>();
        // Uses the same null first slot as mainParticle, so _particle[n] belongs to level n.
        health._particle = new GameObject[1].Concat(Many("particle", 11)).ToArray();
        Wire(health, "playerhealthBAr levelFail HitParticle _score");
        var gun = player.GetComponent<bulletScript>();
        gun.bulet = Prefab<heroBullet>("heroBullet");
        gun.fore = 1000;
        Wire(gun, "bulet_emit shootpart");
        var fly = player.GetComponent<FlyBehaviour>();
        fly.IronCenter = Many("IronCenter", 11);
        fly.endParticles = Many("endParticle", 11);
        // flyyButton is an alias for flyBtn, so FlyBehaviour and DestinationScript share one fly
        // button.
        Wire(fly, "findParticle flyParticle energyPart flyyButton pickUpButton TimeBar");
        Wire(player.GetComponent<quenchFire>(), "waterTang signPart");

        Wire(C<GunPanel>("GunPanel"), "GunStore MainCam gunSelectionCam mainPanel");
        var store = C<GunSelection>("GunStore");
        store.Guns = guns;
        // Prices are index-aligned with the guns: Gun0 is free, Gun1 costs 100 and Gun2 costs 300.
        store.Prices = new[] { 0, 100, 300 };
        Wire(store, "Left coin UnlockButton Nomoney Right player");
        var boxes = Many("PurchaseBox", 3, 0);
        for (int i = 0; i < guns.Length; i++)
        {
            // carNo is the gun's index; all three points share one play object and one array of
            // PurchaseBox0 to PurchaseBox2.
            var point = guns[i].AddComponent<GunPoint>();
            point.carNo = i;
            point.play = O("play");
            point.PurchaseBox = boxes;
        }

        // Eleven, matching the levels made above.
        gm.totalLevels = 11;
        Wire(gm, "LevelComplete GameOver pausePanel nextButton RateUsPanel GamePlayPanel TotalCoins pauseCoins");
        var tutorial = C<TutorialScript>("TutorialScript");
        tutorial.Levels = lm.Levels;
        C<Animator>("baseStick");
        Wire(tutorial, "imgFadeOut mainCam destinationPoint gamePlayOpen touchPad controlerPlay mainCanvas jotStickHint baseStick");
        C<ParticleSystem>("destinationPoint");
        // imagefadeout is an alias for imgFadeOut, the object TutorialScript also gets.
        Wire(C<DestinationScript>("destinationPoint"), "imagefadeout imageHint handImg otherHint joyStick touchPad controler sprintbtn " +
            "firebtn flyBtn baseballbtn waterfirebnt player P1 P2 P3 otherhand imgHandHint FindDes PartDes");
        C<MapMarker>("PartDes").enabled = false;

        var writer = C<TypeWriterEffects>("TypeWriterEffects");
        writer.message = new[] { "Walk to the marked point, then learn to fly.", "Stop the gunmen at the crash.", "Put out the fires.",
            "Fight them off with the bat.", "Stop the gang at the bridge.", "Clear the rooftop.", "Carry the injured to safety.",
            "Protect the police.", "Free the hostages.", "Clear the harbour.", "Beat the last gang and save the city." };
        Wire(writer, "textComp efxSource typeSound1 typeSound2");
        for (int k = 1; k <= 2; k++)
        {
            // coin1 leads to coin2 and coin2 to coin3, which has no NextNode; coin2 and coin3
            // start hidden, so only coin1 shows.
            var node = C<NextNode>("coin" + k);
            node.node = O("coin" + (k + 1));
            Wire(node, "score");
        }
        Wire(C<extuisgScript>("hose"), "extuisgPoint");
        var pick = C<PickUpObject>("pickUp");
        pick.tag = "pick";
        C<Animator>("PicablObject");
        Wire(pick, "PicablObject");
        C<HitPoint>("HitPoint");
        C<EnemyHit>("EnemyHit");
        C<ParticleDestroy>("ParticleDestroy");
        C<hitplayer>("hitplayer");
        C<MyIAPManager>("MyIAPManager");
        C<ShowAds>("ShowAds");
        // C finds an existing collider first, so no object here gets a second one.
        foreach (var name in "GunPanel coin1 coin2 hose pickUp HitPoint EnemyHit ParticleDestroy hitplayer destinationPoint".Split(' '))
        {
            C<BoxCollider>(name);
        }
        Wire(C<TimeToLive>("TimeToLive"), "part");
        C<TimeToLives>("TimeToLives");
        // Level 5's moving camera views.
        foreach (var name in "CamMove CamRo CamerRotate camRotet TargetPoint".Split(' '))
        {
            O(name, lm.Levels[4]);
        }
        Wire(C<CamMove>("CamMove"), "carTarget");
        Wire(C<CamRo>("CamRo"), "carTarget");
        Wire(C<CamerRotate>("CamerRotate"), "target");
        Wire(C<camRotet>("camRotet"), "carTarget");
        var glide = C<TargetPoint>("TargetPoint");
        glide.start = true;
        Wire(glide, "target");

        // Skip(1) leaves out the null first slots, whose name would throw; Gun0 stays shown.
        Off(string.Join(" ", lm.Levels.Concat(lm.canvasHint).Concat(lm.mainParticle.Skip(1)).Concat(health._particle.Skip(1))
            .Concat(fly.endParticles).Concat(guns.Skip(1)).Concat(boxes).Select(g => g.name)));
        Off("shootpart waterPart HitParticle playBtn countEnemy playerH levelFail LevelComplete GameOver pausePanel RateUsPanel " +
            "stickHint police C2 C3 C4 mainPanel ObjectivePanel GunStore gunSelectionCam Nomoney findParticle flyParticle energyPart " +
            "pickUpButton destinationPoint jotStickHint imgFadeOut imageHint handImg otherHint otherhand imgHandHint FindDes PartDes " +
            "signPart extuisgPoint coin2 coin3 mainCanvas");
    }

    /// <summary>The object of that name (or of the name it stands for), made at first use.</summary>
    static GameObject O(string name, GameObject parent = null)
    {
        name = alias.TryGetValue(name, out var other) ? other : name;
        if (!named.TryGetValue(name, out var g))
        {
            named[name] = g = new GameObject(name);
            // The parent applies only when the object is first made; a later call with another
            // parent returns the object where it is.
            if (parent)
            {
                g.transform.parent = parent.transform;
                g.transform.localPosition = Vector3.zero;
            }
        }
        return g;
    }

    static T C<T>(string name) where T : Component
    {
        var g = O(name);
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    /// <summary>Sets each named field to the object of its name, or to that object's component.</summary>
    static void Wire(Component script, string fields)
    {
        foreach (var name in fields.Split(' '))
        {
            // GetField finds only public fields and matches case exactly, unlike the object
            // lookup; a name with no such field leaves field null, and the next line throws.
            var field = script.GetType().GetField(name);
            var type = field.FieldType;
            // A GameObject or Transform field gets the object or its transform; an AudioClip field
            // gets a new clip named after the field and makes no object; any other type gets that
            // component on the object, added if absent.
            object value = type == typeof(GameObject) ? O(name) : type == typeof(Transform) ? O(name).transform
                : type == typeof(AudioClip) ? new AudioClip { name = name } : O(name).GetComponent(type) ?? O(name).AddComponent(type);
            field.SetValue(script, value);
        }
    }

    static GameObject[] Many(string prefix, int count, int first = 1, GameObject parent = null)
    {
        // Many("Gun", 3, 0) gives Gun0, Gun1 and Gun2; the default first of 1 numbers from 1.
        return Enumerable.Range(first, count).Select(i => O(prefix + i, parent)).ToArray();
    }

    static GameObject Prefab<T>(string name) where T : Component
    {
        // This always makes a new object, even if one with the same name exists, and never enters
        // it in named.
        var g = new GameObject(name);
        g.AddComponent<T>();
        g.AddComponent<Rigidbody>();
        g.AddComponent<SphereCollider>();
        Engine.Prefab(g);
        return g;
    }

    static void Off(string names)
    {
        foreach (var name in names.Split(' '))
        {
            // Off goes through O, so a misspelt name makes a new hidden object instead of failing.
            O(name).SetActive(false);
        }
    }
}
