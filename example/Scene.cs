/*
 * Builds the example's object tree through four helpers: Obj makes a plain object, Child adds one
 * component on a new object, Panel makes a closed EnableDisable panel, and Trigger places a
 * CollisionTrigger with a box collider at an x position. AddComponent runs a script's Awake at
 * once, but its OnEnable runs only when the object is active in the hierarchy. So every script
 * below an inactive root gets its fields before its first OnEnable. The constructor's closing loop
 * activates six roots, which runs those OnEnable calls. Objects built without a parent and left
 * out of that loop stay inactive, for Instantiate to copy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example's one scene, built in code as a scene file would hold it: the root objects start
/// inactive, their fields are wired as the Inspector would, and then they are activated. Prefabs
/// (the drops and the collect effect) stay inactive, to be copied.
/// </summary>
public class Scene
{
    public guimanager gui;
    public adsmanager ads;
    public AbilityUpgrade dash;
    public EnableDisable menu, gameover, complete;
    public LevelManager level;
    public CollisionTrigger orb, spawner, wavestop, finish;
    public BottomCollider killzone;
    public PlayerMove player;
    public Collider2D body;
    public CameraFollow follow;

    public Scene()
    {
        // The canvas is a root, so it starts inactive; everything under it is active itself but
        // not in the hierarchy until the canvas is activated.
        GameObject canvas = Obj("Canvas", null);
        // guimanager's Awake runs here and sets guimanager.instance before any other script is
        // added.
        gui = canvas.AddComponent<guimanager>();
        gui.OneShotAudioSource = Child<AudioSource>("OneShot", canvas);
        gui.soundbuttons = new SoundButtons { menusound = Child<AudioSource>("MenuMusic", canvas) };
        gui.btns = new Buttons
        {
            invibtn = Child<Button>("Invisibility", canvas), dashbtn = Child<Button>("Dash", canvas), shieldbtn = Child<Button>("Shield", canvas),
            shurikenbtn = Child<Button>("Shuriken", canvas), jump = Child<Button>("Jump", canvas),
            leftarrow = Child<Button>("Left", canvas), rightarrow = Child<Button>("Right", canvas)
        };
        // The hut test checks this Animator's enabled flag once the hut breaks.
        gui.btns.shurikenbtn.gameObject.AddComponent<Animator>();
        menu = Panel("Menu", canvas, EnableDisable.panel.menu);
        gameover = Panel("GameOver", canvas, EnableDisable.panel.gameover);
        // The rewarded-video button starts hidden; the game-over test expects it shown once the
        // panel opens with a video available.
        gameover.rewardedvideoButton = Obj("RewardedVideo", gameover.gameObject);
        gameover.rewardedvideoButton.SetActive(false);
        complete = Panel("Complete", canvas, EnableDisable.panel.completepanel);
        // The finish test expects the world number in all three of these labels, as x2 for world
        // 2.
        GameObject world = Obj("World", complete.gameObject);
        complete.hours = Child<Text>("Hours", world);
        complete.minutes = Child<Text>("Minutes", world);
        complete.seconds = Child<Text>("Seconds", world);
        complete.availabletext = Child<Text>("OrbsCollected", complete.gameObject);
        gui.panels = new Panels { menupanel = menu.gameObject, gameoverpanel = gameover.gameObject, completepanel = complete.gameObject };
        // There is one orb label in the menu and one in the game-over panel; SetOrbTexts writes
        // the saved orbs into both.
        gui.orbtexts = new[] { Child<Text>("Orbs", menu.gameObject), Child<Text>("Orbs", gameover.gameObject) };

        // The dash entry sits under the closed menu, so its OnEnable waits until the menu opens.
        dash = Child<AbilityUpgrade>("DashEntry", menu.gameObject);
        dash.abilitytype = AbilityUpgrade.AbilityType.Dash;
        // The tests show the cost indexed by the saved level: level 0 costs 100, level 1 shows
        // 200, and level 3, past the last entry, shows MaxUpgraded.
        dash.Cost = new[] { 100, 200, 300 };
        // Each Labels call makes four new child labels, so texts and animationtexts are separate
        // sets.
        dash.texts = Labels(dash.gameObject);
        dash.animationtexts = Labels(dash.gameObject);
        dash.anim = dash.gameObject.AddComponent<Animator>();

        // The local ads object shadows the field, hence this.ads.
        GameObject ads = Obj("Ads", null);
        this.ads = ads.AddComponent<adsmanager>();

        GameObject levelroot = Obj("Level", null);
        level = levelroot.AddComponent<LevelManager>();
        level.waves = new[] { Obj("Wave1", levelroot), Obj("Wave2", levelroot) };
        // Obj leaves children active, so both waves are switched off here; the wave stop turns on
        // the first, and the finish turns on the last.
        level.waves[0].SetActive(false);
        level.waves[1].SetActive(false);
        AudioClip chime = new AudioClip();
        // Effect is a root left out of the activation loop, so it stays inactive, and touching an
        // orb yields an active Effect(Clone).
        GameObject effect = Obj("Effect", null);
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<DestroyParticle>().delaydestroy = 1;
        orb = Trigger("Orb", levelroot, CollisionTrigger.DestroyType.orb, 3);
        orb.OnCollect = effect;
        orb.clip = chime;
        spawner = Trigger("OrbSpawner", levelroot, CollisionTrigger.DestroyType.orbspawner, 5);
        // The drop has no parent, so it stays an inactive root for the spawner to copy; its copies
        // are named Orb(Clone), unlike the placed Orb.
        CollisionTrigger drop = Trigger("Orb", null, CollisionTrigger.DestroyType.orb, 0);
        drop.OnCollect = effect;
        drop.clip = chime;
        spawner.orb = drop.gameObject;
        spawner.bomb = Obj("Bomb", null);
        spawner.gameObject.AddComponent<Animator>();
        wavestop = Trigger("WaveStop", levelroot, CollisionTrigger.DestroyType.wavestop, 8);
        finish = Trigger("Finish", levelroot, CollisionTrigger.DestroyType.finish, 12);

        GameObject bottom = Obj("KillZone", null);
        bottom.AddComponent<BoxCollider2D>();
        killzone = bottom.AddComponent<BottomCollider>();

        GameObject playerroot = Obj("Player", null);
        player = playerroot.AddComponent<PlayerMove>();
        GameObject playerbody = Obj("Body", playerroot);
        // The Player tag is on the body, not the root, and body is the collider the triggers
        // receive.
        playerbody.tag = "Player";
        body = playerbody.AddComponent<BoxCollider2D>();
        // The camera test flips this renderer's flipX to move the camera's lead to the other side.
        playerbody.AddComponent<SpriteRenderer>();

        GameObject camera = Obj("Main Camera", null);
        follow = camera.AddComponent<CameraFollow>();
        // The camera test expects y 1 and z -10 to stay while it follows.
        camera.transform.position = new Vector3(0, 1, -10);

        // All six roots are active before the first frame, where PlayerMove.Start looks up the
        // active CameraFollow.
        foreach (GameObject root in new[] { canvas, ads, levelroot, bottom, playerroot, camera })
        {
            root.SetActive(true);
        }
    }
    /// <summary>
    /// A new object below parent; one without a parent is a root, built inactive.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        // A new object is active itself, so SetActive(false) on a root changes its state, and
        // SetActive(true) on a child does nothing.
        obj.SetActive(parent != null);
        return obj;
    }
    public static T Child<T>(string name, GameObject parent) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }
    /// <summary>
    /// A closed panel.
    /// </summary>
    public static EnableDisable Panel(string name, GameObject parent, EnableDisable.panel kind)
    {
        GameObject obj = Obj(name, parent);
        // The panel is deactivated before the EnableDisable is added, so its OnEnable first runs
        // when the panel is opened, after panels is set.
        obj.SetActive(false);
        EnableDisable panel = obj.AddComponent<EnableDisable>();
        panel.panels = kind;
        return panel;
    }
    public static CollisionTrigger Trigger(string name, GameObject parent, CollisionTrigger.DestroyType type, float x)
    {
        GameObject obj = Obj(name, parent);
        // The position sets world x with y 0; with a null parent the trigger stays an inactive
        // root until the caller activates it, as the spear and hut tests do.
        obj.transform.position = new Vector3(x, 0, 0);
        obj.AddComponent<BoxCollider2D>();
        CollisionTrigger trigger = obj.AddComponent<CollisionTrigger>();
        trigger.destroytype = type;
        return trigger;
    }
    static Texts Labels(GameObject parent)
    {
        return new Texts
        {
            AbilityCost = Child<Text>("Cost", parent), CurrNoOfUpgrade = Child<Text>("Level", parent),
            Abilitycooldown = Child<Text>("Cooldown", parent), Abilityduration = Child<Text>("Duration", parent)
        };
    }
}
