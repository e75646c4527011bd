// The engine's part: the scenes, built in code with the game's scripts on objects named as the scripts
// find them.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the scene's animation clips would send: 1 s after an Animator bool turns true, an action.</summary>
public class Clip : MonoBehaviour
{
    /// <summary>
    /// Name of the Animator bool to watch; the Animator must be on the same object, since Update
    /// fetches it every frame.
    /// </summary>
    public string when;
    public Action<GameObject> then;
    /// <summary>
    /// Holds -1 while the bool is false, the time it turned true while waiting, and float.MaxValue
    /// once the action has run.
    /// </summary>
    float since = -1f;

    void Update()
    {
        // If the bool turns true at time 2.0, the next Update stores 2.0 and the first Update at
        // 3.0 or later runs the action; a false bool rearms it.
        if (!GetComponent<Animator>().GetBool(when)) since = -1f;
        else if (since < 0f) since = Time.time;
        else if (Time.time - since >= 1f)
        {
            // Set before the action runs, so Time.time - since stays negative afterwards and the
            // action runs once for each rise of the bool.
            since = float.MaxValue;
            then(gameObject);
        }
    }
}

public static class Scenes
{
    /// <summary>
    /// A mission's index here gives its map data name, mission_00 plus the index, both in the menu
    /// and in Mission.
    /// </summary>
    public static readonly string[] Missions = { "Mission_000_tutorial", "Mission_001_graveyard_trouble", "Mission_002_pit_hell" };

    /// <summary>
    /// Parents first with worldPositionStays false and then sets position, so x, y and z are world
    /// coordinates even under a parent; a null parent leaves the object at the root.
    /// </summary>
    static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged", float z = 0f)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform, false);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Box, Body and Look return the object they were given so that calls can be nested, with the
    /// innermost running first.
    /// </summary>
    static GameObject Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    static GameObject Body(GameObject go, float gravity = 1f)
    {
        go.AddComponent<Rigidbody2D>().gravityScale = gravity;
        return go;
    }

    /// <summary>
    /// Each call makes a new Sprite that carries only a name.
    /// </summary>
    static GameObject Look(GameObject go, string sprite)
    {
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, 0f, 0f, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Every scene first gets the camera at 0,5,-10 tagged MainCamera, three audio sources, the Ad
    /// object and an inactive Prefabs holder for templates, and only then its own objects.
    /// </summary>
    public static void Build(string scene)
    {
        Obj("Main Camera", 0f, 5f, null, "MainCamera", -10f).AddComponent<Camera>();
        foreach (string audio in new[] { "Audio Source", "AmbianceSound", "MusicEmitter" })
            Obj(audio, 0f, 0f).AddComponent<AudioSource>();
        Obj("Ad", 0f, 0f).AddComponent<ShowAd>();
        var prefabs = Inactive(Obj("Prefabs", 0f, 0f));
        // Program loads only names for which InBuild is true, so IndexOf here is 0, 1 or 2.
        if (scene == "main_menu") MainMenu(prefabs);
        else Mission(prefabs, Array.IndexOf(Missions, scene));
    }

    /// <summary>The scenes in the build; the host loads no other.</summary>
    public static bool InBuild(string scene) => scene == "main_menu" || Array.IndexOf(Missions, scene) >= 0;

    static GameObject Zombie(GameObject prefabs, bool mainmenu)
    {
        // The template lives under the inactive Prefabs holder, and the spawner receives it as its
        // target.
        var zombie = Body(Box(Look(Obj("Zombie", 0f, 0f, prefabs, "Enemy"), "zombie"), 0.8f, 1.6f));
        zombie.GetComponent<Rigidbody2D>().mass = 10f;
        zombie.AddComponent<Animator>();
        var script = zombie.AddComponent<Zombie>();
        script.moveSpeed = 2f;
        script.mainmenu = mainmenu;
        // StopZombieRising is pointed at the zombie it sits on.
        zombie.AddComponent<StopZombieRising>().motherzombie = zombie;
        var clip = zombie.AddComponent<Clip>();
        // One second after WakeZombie sets the rising bool, this clip calls StopRising.
        clip.when = "rising";
        clip.then = go => go.GetComponent<StopZombieRising>().StopRising();
        // A wide shield, so that a bullet meets it a step before it meets the zombie.
        script.forcefield = Inactive(Box(Obj("Forcefield", 0f, 0f, zombie, "zombie_forcefield"), 5f, 5f, true));
        // kill_zombie copies every child that has a Zombie_Gib, so these three pieces are what a
        // killed zombie throws; the forcefield child has none and is not copied.
        foreach (string part in new[] { "head", "arm", "leg" })
            Inactive(Gib(Obj("Zombie_" + part, 0f, 0.5f, zombie, "Gibs"))).AddComponent<Zombie_Gib>();
        return zombie;
    }

    static GameObject Gib(GameObject go) => Body(Box(Look(go, go.name), 0.3f, 0.3f));

    /// <summary>
    /// Used once at the root on the menu and once as a template under Prefabs in missions.
    /// </summary>
    static GameObject Mine(GameObject parent, float x, float y)
    {
        var mine = Body(Box(Look(Obj("Mine", x, y, parent, "Mines"), "mine"), 0.6f, 0.3f));
        var script = mine.AddComponent<Tool_Mine>();
        script.detection_range = 1;
        script.explosion_range = 3;
        script.explosion = Obj("Explosion", x, y, mine);
        script.explosion.AddComponent<Animator>();
        // A 1 by 1 trigger child around the mine.
        Box(Obj("MineFingerArea", x, y, mine), 1f, 1f, true);
        return mine;
    }

    static void MainMenu(GameObject prefabs)
    {
        Obj("MainMenuObj", 0f, 0f).AddComponent<MainMenu_MainObj>();
        Obj("UnlockMaps", 0f, 0f);
        Obj("SoundVolume", 0f, 0f).AddComponent<Slider>().gameObject.AddComponent<MainMenu_Volume>();
        Obj("MusicVolume", 0f, 0f).AddComponent<Slider>().gameObject.AddComponent<MainMenu_MusicVolume>();
        Obj("ResetScores", 0f, 0f).AddComponent<MainMenu_ResetScores>().number_of_missions_to_reset = 3;
        // For mission i, both labels read map data mission_00i; score is set on one label and time
        // on the other.
        for (int i = 0; i < Missions.Length; i++)
        {
            var button = Obj(Missions[i], 0f, 0f);
            button.AddComponent<Image>();
            button.AddComponent<MainMenu_LoadLevel>().Leveltoload = Missions[i];
            foreach (string kind in new[] { "BestScore", "BestTime" })
            {
                var best = Label(kind, button).gameObject.AddComponent<MainMenu_load_score>();
                best.map_data_name = "mission_00" + i;
                best.score = kind == "BestScore";
                best.time = kind == "BestTime";
            }
        }
        Obj("Credits", 0f, -20f).AddComponent<MainMenu_Credits>().StartPos = Obj("CreditsStart", 0f, -20f);
        Clouds(true);
        // A box 40 wide and 10 tall centred at y -5, so its top is at y 0.
        Box(Obj("ground", 0f, -5f, null, "ground"), 40f, 10f);
        // The menu spawner uses the menu zombie template, a 3 second delay and a cap of 1000.
        var spawner = Obj("Spawner", -8f, 1f).AddComponent<Misc_SpawnZombies>();
        spawner.target = Zombie(prefabs, true);
        spawner.max_zombies = 1000;
        spawner.spawn_delay = 3f;
        spawner.mainmenu = true;
        // The mine's box is 0.3 tall, so a centre at 0.15 rests it on the ground top at 0.
        var mine = Mine(null, 0f, 0.15f).GetComponent<Tool_Mine>();
        mine.persistent = true;
        mine.mainmenu = true;
    }

    static void Clouds(bool mainmenu)
    {
        // Gravity 0 keeps the cloud at y 12; it is a 2 by 1 trigger.
        var cloud = Body(Box(Look(Obj("Cloud", 0f, 12f), "cloud"), 2f, 1f, true), 0f);
        cloud.AddComponent<Misc_Cloud>().MainMenu = mainmenu;
        // Cloud_start sits at x -10, and Cloud_end is a 1 by 10 trigger at x 3 at the cloud's
        // height.
        Obj("Cloud_start", -10f, 12f);
        Box(Obj("Cloud_end", 3f, 12f), 1f, 10f, true);
    }

    static void Mission(GameObject prefabs, int number)
    {
        // Index 1 gives mission_001.
        string map = "mission_00" + number;
        var hud = Obj("HUD", 0f, 0f);
        var main = Obj("MainGameObj", 0f, 0f).AddComponent<Misc_MainGameText>();
        // Only the first mission is the tutorial.
        main.tutorial = number == 0;
        main.map_data_name = map;
        main.hud_canvas = hud;
        main.main_game_text = Label("MainGameText", hud).gameObject;
        main.gameovercanvas = Inactive(Obj("GameOver", 0f, 0f));
        Label("Title", main.gameovercanvas, "GAME OVER");
        main.playerwincanvas = Inactive(Obj("PlayerWin", 0f, 0f));
        Label("Title", main.playerwincanvas, "YOU WIN!");
        // Both end screens carry a Menu child that loads main_menu.
        foreach (GameObject screen in new[] { main.gameovercanvas, main.playerwincanvas })
            Obj("Menu", 0f, 0f, screen).AddComponent<MainMenu_LoadLevel>().Leveltoload = "main_menu";
        // Found by name, which works only because Build created Audio Source before calling
        // Mission.
        GameObject.Find("Audio Source").AddComponent<Misc_SetVolumeForThisObj>();
        foreach (string count in new[] { "ZombieAliveText", "ZombieDeadText", "ZombieSavedText" })
            Label(count, hud);
        var time = Label("Time", hud).gameObject;
        time.AddComponent<Misc_GameTimeStat>();
        var score = Obj("Score", 0f, 0f);
        score.AddComponent<Misc_Score>().time_obj = time;
        Label("WinScore", main.playerwincanvas).gameObject.AddComponent<Misc_WinScore>().Score = score;
        Label("WinTime", main.playerwincanvas).gameObject.AddComponent<Misc_WinTime>().Time = time;

        // The map: ground top at y 0, zombies walking right.
        Box(Obj("ground", -16f, -5f, null, "ground"), 28f, 10f);
        // The two grounds span x -30 to -2 and x 2 to 60, leaving a 4 unit gap at the origin; the
        // DeathZone trigger lies below both, from x -90 to 110 around y -10.
        Box(Obj("ground", 31f, -5f, null, "ground"), 58f, 10f);
        var background = Box(Obj("Background_top", 10f, 15f, null, "Background_top", 10f), 200f, 30f, true);
        Box(Obj("DeathZone", 10f, -10f, null, "Untagged", 5f), 200f, 2f, true).AddComponent<Misc_DeathZone>();
        // SpawnZone covers x -22 to -18 and y 0 to 2, the area handed to the random-position
        // spawner.
        var zone = Box(Obj("SpawnZone", -20f, 1f, null, "Untagged", 5f), 4f, 2f, true).AddComponent<Misc_Spawner_Zone>();
        var spawner = Obj("Spawner", -20f, 1f).AddComponent<Misc_SpawnZombies>();
        spawner.target = Zombie(prefabs, false);
        spawner.max_zombies = 10;
        spawner.spawn_delay = 2f;
        spawner.active = true;
        spawner.random_pos = true;
        spawner.SpawnZone = zone.gameObject;
        // Tagged Obstacle, so a zombie that touches it reverses direction; zombies start near x
        // -20 heading right and meet it at x -12.
        Box(Look(Obj("Inv_fence 1", -12f, 2f, null, "Obstacle"), "fence"), 1f, 4f).AddComponent<Misc_Obstacle>();
        // Each trigger is 1 wide and 6 tall, covering y 0 to 6 at the listed x.
        foreach (var (name, x) in new[] { ("tut_jumppad_start", -6f), ("tut_jumppad_finished", 6f), ("tut_gat_start", 10f), ("tut_gat_finished", 34f), ("tut_end", 40f) })
            Box(Obj(name, x, 3f, null, "Untagged", 5f), 1f, 6f, true).AddComponent<Tut_simple_trigger>();
        // The Human trigger holds one inactive gib as its target.
        var human = Box(Obj("Human", 14f, 1f, null, "Untagged", 5f), 1f, 2f, true).AddComponent<Misc_HumanGibsSpawner>();
        human.target_1 = Inactive(Gib(Obj("Human_Gib", 14f, 1.5f, human.gameObject, "Gibs")));
        human.target_1.AddComponent<Human_Gib>();
        Gun(prefabs);
        // Tagged Finish: a zombie that enters this trigger at x 44 is counted as saved and
        // removed.
        Box(Obj("Church", 44f, 2f, null, "Finish", 5f), 2f, 4f, true);
        Clouds(false);
        // The camera gets scroll bounds from x -20 to 40 and a scroll speed of 5.
        var cameraControl = GameObject.Find("Main Camera").AddComponent<misc_CameraControll>();
        cameraControl.map_bounderies_start = Obj("MapStart", -20f, 0f);
        cameraControl.map_bounderies_end = Obj("MapEnd", 40f, 0f);
        cameraControl.scroll_speed = 5;

        // The tools: the counted toolbar, the single-tool toggles and the sprite buttons in the air.
        var tools = Obj("PlayerTools", 0f, 0f, hud);
        // The counted tool buttons and the single-tool buttons share toolGroup, so only one of
        // them is on at a time; the speed buttons sit under the same parent but use their own
        // group.
        var toolGroup = tools.AddComponent<ToggleGroup>();
        var speedGroup = Obj("SpeedGroup", 0f, 0f, hud).AddComponent<ToggleGroup>();
        // Every tool button shares the same off and on sprites.
        var off = Look(Obj("sprite_off", 0f, 0f, prefabs), "button_off");
        var on = Look(Obj("sprite_on", 0f, 0f, prefabs), "button_on");
        var mine = Mine(prefabs, 0f, 0f);
        var fence = Body(Box(Look(Obj("Fence", 0f, 0f, prefabs, "Obstacle"), "fence"), 0.4f, 2f));
        fence.AddComponent<Tool_fence>();
        Box(Obj("FenceFingerArea", 0f, 0f, fence), 1f, 2f, true);
        var jumppad = Pad<Tool_Jumppad>(prefabs, "Jumppad", "Jumppad");
        var forcefieldpad = Pad<Tool_ForceFieldPad>(prefabs, "ForceFieldPad", "Untagged");
        var barrel = Body(Box(Look(Obj("Barrel", 0f, 0f, prefabs, "Obstacle"), "barrel"), 1f, 1f)).AddComponent<Tool_Barrel>();
        barrel.barrel_1 = Look(Obj("barrel_1", 0f, 0f, prefabs), "barrel_1");
        barrel.barrel_2 = Look(Obj("barrel_2", 0f, 0f, prefabs), "barrel_2");
        barrel.barrel_3 = Look(Obj("barrel_3", 0f, 0f, prefabs), "barrel_3");
        barrel.barrel_front = Look(Obj("barrel_front", 0f, 0f, prefabs), "barrel_front");
        barrel.barrel_darker = Look(Obj("barrel_darker", 0f, 0f, prefabs), "barrel_darker");
        // Each counted button gets its template, a limit of 3 items and a number label child.
        foreach (var (name, target) in new[] { ("BuMine", mine), ("BuFence", fence), ("BuJumppad", jumppad), ("BuForcefieldpad", forcefieldpad), ("BuBarrel", barrel.gameObject) })
        {
            var button = Tool(name, tools, toolGroup).AddComponent<Button_SpawnTool>();
            button.target = target;
            button.max_number_of_items = 3;
            button.sprite_off = off;
            button.sprite_on = on;
            Label("number", button.gameObject);
        }
        var snipe = Tool("BuSnipe", tools, toolGroup).AddComponent<Button_snipe>();
        snipe.sprite_off = off;
        snipe.sprite_on = on;
        foreach (var (name, speed) in new[] { ("BuSlowSpeed", 0.5f), ("BuNormalSpeed", 1f), ("BuFastSpeed", 2f) })
        {
            var button = Tool(name, tools, speedGroup).AddComponent<Button_Speed>();
            button.speed = speed;
            button.sprite_off = off;
            button.sprite_on = on;
        }
        // Normal speed starts on, which leaves the other two speed toggles off.
        GameObject.Find("BuNormalSpeed").GetComponent<Toggle>().isOn = true;
        Tool("Button_mine", tools, toolGroup).AddComponent<Button_mine>().target = mine;
        Tool("Button_fence", tools, toolGroup).AddComponent<Button_fence>().target = fence;
        Tool("Button_jumppad", tools, toolGroup).AddComponent<Button_jumppad>().target = jumppad;
        Tool("Button_forcefield", tools, toolGroup).AddComponent<Button_forcefield>().target = forcefieldpad;
        Obj("Disable_all_buttons", 0f, 0f, hud).AddComponent<Button_Disable_all_buttons>();
        // Sprite buttons tagged Buttons at z -1, each with a 1.5 square collider; Show prints
        // their sprite colour when it is not white.
        Box(Look(Obj("Kill_all", -20f, 25f, hud, "Buttons", -1f), "button_kill"), 1.5f, 1.5f).AddComponent<Button_kill_all>();
        Box(Look(Obj("Pause", -17f, 25f, hud, "Buttons", -1f), "button_pause"), 1.5f, 1.5f).AddComponent<Button_pause>();
        Box(Look(Obj("Continue", -14f, 25f, hud, "Buttons", -1f), "button_continue"), 1.5f, 1.5f).AddComponent<Button_continuegame>();
    }

    /// <summary>
    /// A Toggle joined to the given group, plus an Image whose colour Show reports.
    /// </summary>
    static GameObject Tool(string name, GameObject tools, ToggleGroup group)
    {
        var tool = Obj(name, 0f, 0f, tools);
        tool.AddComponent<Toggle>().group = group;
        tool.AddComponent<Image>();
        return tool;
    }

    /// <summary>A pad: the holder falls onto the ground; its child's trigger does the work.</summary>
    static GameObject Pad<T>(GameObject prefabs, string name, string tag) where T : MonoBehaviour, new()
    {
        var holder = Body(Box(Look(Obj(name, 0f, 0f, prefabs, tag), name), 1f, 0.3f));
        // The trigger child sits 0.2 above the holder and is 0.6 tall, so it reaches 0.5 above the
        // holder's centre.
        var pad = Box(Obj("Pad", 0f, 0.2f, holder), 1f, 0.6f, true).AddComponent<T>();
        // T must declare a public field named motherboard; otherwise GetField gives null and
        // SetValue throws.
        typeof(T).GetField("motherboard").SetValue(pad, holder);
        // Each pad also gets a 1 by 1 trigger named after it plus FingerArea.
        Box(Obj(name + "FingerArea", 0f, 0f, holder), 1f, 1f, true);
        return holder;
    }

    static void Gun(GameObject prefabs)
    {
        // RangeArea covers x 16 to 28 and y 0 to 4, left of the gun at x 30.
        var range = Box(Obj("RangeArea", 22f, 2f, null, "Untagged", 5f), 12f, 4f, true);
        range.AddComponent<Gat_RangeArea>();
        Obj("Dirt", 30f, 0f).AddComponent<Animator>();
        var gun = Box(Look(Obj("Gatling_gun", 30f, 1f), "gatling"), 1.5f, 2f, true);
        gun.AddComponent<Animator>();
        var script = gun.AddComponent<Gat_gun>();
        script.RangeArea = range;
        script.BarrelEnd = Obj("BarrelEnd", 29f, 1.3f, gun);
        // The gun starts after 3 zombies, may have up to 3 bullets, and is given its own
        // AudioSource.
        script.max_bullets = 3;
        script.gat_sound_source = gun.AddComponent<AudioSource>();
        script.rising_animation = true;
        script.start_after_nr_zombies = 3;
        // The bullet and the shell casing are inactive templates under the gun; the bullet has
        // gravity 0 and a trigger box, and it knows its gun.
        script.Bullet = Inactive(Body(Box(Look(Obj("Bullet", 29f, 1.3f, gun), "bullet"), 0.3f, 0.1f, true), 0f));
        script.Bullet.AddComponent<Gat_Bullet>().mothergun = gun;
        script.ShellCasing = Inactive(Body(Look(Obj("ShellCasing", 30f, 2f, gun, "Shellcasings"), "casing")));
        script.ShellCasing.AddComponent<PolygonCollider2D>().size = new Vector2(0.2f, 0.1f);
        script.ShellCasing.AddComponent<Gat_ShellCasing>();
        script.mini_gun_gib_1 = Inactive(Gib(Obj("Gat_gib_1", 29.5f, 1.5f, gun, "Gibs")));
        script.mini_gun_gib_2 = Inactive(Gib(Obj("Gat_gib_2", 30f, 1f, gun, "Gibs")));
        script.mini_gun_gib_3 = Inactive(Gib(Obj("Gat_gib_3", 30.5f, 0.5f, gun, "Gibs")));
        // The gun's gibs use Zombie_Gib, like the zombie parts.
        foreach (GameObject gib in new[] { script.mini_gun_gib_1, script.mini_gun_gib_2, script.mini_gun_gib_3 })
            gib.AddComponent<Zombie_Gib>();
        var clip = gun.AddComponent<Clip>();
        clip.when = "rising_anim_start";
        // One second after rising_anim_start turns true, the state behaviour's exit handler is
        // called directly, with a default state and layer 0.
        clip.then = go => new Gat_Enable_Range_Area().OnStateExit(go.GetComponent<Animator>(), new AnimatorStateInfo(), 0);
    }
}
