// The host's part: builds the scene the scripts look up from the game's own classes, as the
// engine would load it, and sends the trigger messages of the player's collider.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scene
{
    public GameObject game;
    public sc_game game_sc;
    public sc_player player_sc;
    public Transform player;
    public sc_man man;
    public sc_weapon weapon;
    public sc_camera cam;
    public InputManager input;
    public sc_minimap minimap;
    public sc_buy_object shop;
    public sc_house house;
    /// <summary>
    /// One 1×1 texture shared by every image field Build fills (the weapons, the man, the radar and
    /// the cross), so all of them refer to the same object.
    /// </summary>
    public static Texture2D blank = new Texture2D(1, 1);
    /// <summary>
    /// Trigger colliders the player overlapped at the last Triggers call; comparing each new
    /// overlap test with this set is what turns it into Enter, Stay or Exit.
    /// </summary>
    readonly HashSet<Collider> inside = new HashSet<Collider>();

    /// <summary>
    /// The parent is set before localPosition, so the position counts from the parent; with no
    /// parent it is a world position, as for every root object below.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>
    /// The new() bound is required by AddComponent&lt;T&gt;, so only components with a
    /// parameterless constructor can be made this way.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component, new() =>
        Make(name, parent, position).AddComponent<T>();

    /// <summary>
    /// Gives a one-element array whose single entry holds all the strings in order, so for the
    /// house below entry 0 has the four texts at indexes 0 to 3.
    /// </summary>
    static ClassLanguage[] Text(params string[] text) => new[] { new ClassLanguage { language = text } };

    /// <summary>A character with its body, collider and chest point, as every man prefab has.</summary>
    public static sc_man Man(string name, Vector3 position)
    {
        // The man is a root object, so the position is in world space; Man adds no Animator, which
        // Build adds for the player separately.
        sc_man man = Add<sc_man>(name, null, position);
        man.gameObject.AddComponent<Rigidbody>().mass = 80;
        // Triggers measures from the transform's position and ignores center, so there only the
        // radius of 0.7 counts; Physics.Raycast does use the center, putting the sphere 1 above
        // the feet.
        SphereCollider body = man.gameObject.AddComponent<SphereCollider>();
        body.center = new Vector3(0, 1, 0);
        body.radius = 0.7f;
        man.gameObject.AddComponent<sc_weapon>();
        // The chest point is a child at local (0, 1.5, 0), so it moves with the man.
        man.bip_target = Make("bip", man.transform, new Vector3(0, 1.5f, 0)).transform;
        man.image = blank;
        return man;
    }

    /// <summary>A car with a driver seat and a passenger seat, and two cameras.</summary>
    public static sc_vehicle Car(string name, Vector3 position)
    {
        // The car's sphere is solid, not a trigger, so Triggers skips it and Physics.Raycast can
        // hit it.
        sc_vehicle car = Add<sc_vehicle>(name, null, position);
        car.gameObject.AddComponent<SphereCollider>().radius = 1.5f;
        car.place = new[] { new ClassPlace(), new ClassPlace() };
        car.camera_type = new[] { new ClassVehicleCamera { num = 0 }, new ClassVehicleCamera { num = 1 } };
        car.sirena = Make("sirena", car.transform).transform;
        // The siren starts inactive, and anything placed under it reads as inactive in the
        // hierarchy until it is switched on.
        car.sirena.gameObject.SetActive(false);
        return car;
    }

    public static Scene Build()
    {
        Host.Reset();
        var s = new Scene();
        s.game = Make("Game");
        // sc_game, sc_player and the weapon table share the one Game object, so a SendMessage to
        // it reaches every MonoBehaviour there.
        s.game_sc = s.game.AddComponent<sc_game>();
        s.player_sc = s.game.AddComponent<sc_player>();
        // Each index matches the weapon's position in this array; p.weapon below holds 1 and 2,
        // the indexes given here to Pistol and Rifle.
        s.game.AddComponent<sc_weapon_info>().weapon = new[]
        {
            new ClassWeapon { index = 0, _name = "Hands", image = blank },
            new ClassWeapon { index = 1, _name = "Pistol", image = blank, bullets = 12, clips = 3, magazine = 12, damage = 100, rate = 0.3f },
            new ClassWeapon { index = 2, _name = "Rifle", image = blank, cross = 1, bullets = 5, clips = 2, magazine = 5, damage = 500, rate = 1 },
        };
        s.game.AddComponent<sc_patches>();
        sc_raceflag flag = Add<sc_raceflag>("RaceFlag", s.game.transform);
        // Both points are root objects, so their positions are world positions: the check point at
        // (50, 0, 50) and the off point 100 below the origin.
        flag.CheckPoint = Make("CheckPoint", null, new Vector3(50, 0, 50)).transform;
        flag.OffPoint = Make("OffPoint", null, new Vector3(0, -100, 0)).transform;
        // The spawner gets the flag's transform, not the sc_raceflag component itself.
        s.game.AddComponent<sc_spawner>().RaceFlag = flag.transform;

        // The player starts at the origin, 12 from the house at (0, 0, 12) and about 2.83 from the
        // shop at (0, 2, 2).
        s.man = Man("Player", Vector3.zero);
        s.player = s.man.transform;
        // Man adds exactly one sc_weapon, so this GetComponent returns that one.
        s.weapon = s.man.GetComponent<sc_weapon>();
        s.man.gameObject.AddComponent<Animator>();

        s.cam = Add<sc_camera>("Camera");
        // Three cameras for walking with look 0, 1 and 2; the vehicle has its own two below.
        s.cam.cameras = new[]
        {
            new ClassCamera { position = new Vector3(0, 0.5f, -3) },
            new ClassCamera { look = 1, position = new Vector3(0.8f, 0, -2) },
            new ClassCamera { look = 2, position = new Vector3(0.6f, 0, -1) },
        };
        s.cam.cameras_vehicle = new[] { new ClassCamera { position = new Vector3(0, 1.5f, -7) }, new ClassCamera { look = 4, position = new Vector3(0, 0.5f, 4) } };
        Transform child = Make("camera_child", s.cam.transform, new Vector3(0, 1.5f, 0)).transform;
        // The tag lets Camera.main find it, since that looks for an enabled camera tagged
        // MainCamera; with the rig at the origin it sits at world (0, 1.5, 0).
        Add<Camera>("Main Camera", child).tag = "MainCamera";

        Transform ui = Make("MobileInput").transform;
        s.input = ui.gameObject.AddComponent<InputManager>();
        // Controls made under input_house read as inactive with it through activeInHierarchy,
        // while those placed straight under MobileInput do not; the house gets this panel as
        // input_house below.
        Transform panel = Make("input_house", ui).transform;
        s.input.houseBuyButton = Add<Button>("houseBuyButton", panel);
        s.input.houseSaveButton = Add<Button>("houseSaveButton", ui);
        s.input.backCameraButton = Add<Button>("backCameraButton", ui);
        s.input.backCameraButton2 = Add<Button>("backCameraButton2", ui);
        s.input.label_2 = Add<gui_label>("label_2", panel);
        s.input.label_3 = Add<gui_label>("label_3", panel);
        s.input.label_4 = Add<gui_label>("label_4", ui);
        s.input.money = Add<gui_label>("money", ui);
        s.input.money_add = Add<gui_label>("money_add", ui);
        s.input.man_control = Make("man_control", ui).transform;
        s.input.car_control = Make("car_control", ui).transform;
        s.input.weapon_shop = Make("weapon_shop", ui).transform;

        Transform hud = Make("HUD").transform;
        sc_player p = s.player_sc;
        p.player = s.player;
        p.weapon = new[] { 1, 2 };
        p.TimeSpeed = 1;
        p.label_money = Add<gui_label>("label_money", hud);
        p.label_health = Add<gui_label>("label_health", hud);
        p.label_armor = Add<gui_label>("label_armor", hud);
        p.label_weapon_name = Add<gui_label>("label_weapon_name", hud);
        p.label_bullets = Add<gui_label>("label_bullets", hud);
        p.label_weapon_image = Add<gui_label>("label_weapon_image", hud);
        p.label_stars = Add<gui_label>("label_stars", hud);
        p.label_cross = Add<gui_label>("label_cross", hud);
        p.label_price = Add<gui_label>("label_price", hud);
        p.label_death = Add<gui_label>("label_death", hud);
        p.black_patch = Add<gui_label>("black_patch", hud);
        // Of all the HUD labels, only the death label starts disabled.
        p.label_death.enabled = false;
        p.but_aim = Add<Button>("but_aim", hud);
        p.but_parachute = Add<Button>("but_parachute", hud);
        p.inv_band = Add<gui_inventory>("inv_band", hud);
        // Seven separate textures, at indexes 0 to 6.
        p.tex_wanted_stars = Enumerable.Range(0, 7).Select(i => new Texture2D(1, 1)).ToArray();
        // Index 0 shares the blank texture; index 1 is a texture of its own.
        p.cross_texture = new[] { blank, new Texture2D(1, 1) };
        p.tex_hit = new Texture2D(1, 1);
        p.tex_healthbar1 = new Texture2D(1, 1);
        p.tex_healthbar2 = new Texture2D(1, 1);

        s.minimap = Add<sc_minimap>("Minimap");
        Add<Camera>("MiniCamera", s.minimap.transform);
        s.minimap.plane_depth = Make("plane_depth", s.minimap.transform).transform;
        s.minimap.map = Make("map", s.minimap.transform).transform;
        s.minimap.tex_radar = blank;
        sc_minimap_object marker = Add<sc_minimap_object>("marker");
        marker.tex_arrow = new Texture2D(1, 1);
        Host.Prefab(marker.gameObject);
        // Ten entries that all point at the one marker transform, not ten separate markers.
        s.minimap.minimap_object = Enumerable.Repeat(marker.transform, 10).ToArray();

        s.game_sc.player = s.player;
        s.game_sc.minimap_sc = s.minimap;
        s.game_sc.sound_effect = new[] { new AudioClip() };

        // The shop's sphere is left solid at the default radius of 0.5, so Triggers never reports
        // it; only the house below is a trigger.
        s.shop = Add<sc_buy_object>("Shop_Pistol", null, new Vector3(0, 2, 2));
        s.shop.num = 1;
        s.shop.price = 500;
        s.shop._name = "Pistol";
        s.shop.gameObject.AddComponent<SphereCollider>();

        s.house = Add<sc_house>("House", null, new Vector3(0, 0, 12));
        // The house's 3 plus the player's 0.7 gives 3.7: the player, starting at the origin, must
        // come within 3.7 of (0, 0, 12) before OnTriggerEnter.
        s.house.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        // The house has only this one sphere, so GetComponent returns the one just added.
        s.house.GetComponent<SphereCollider>().radius = 3;
        s.house.index = 1;
        s.house.player_sc = p;
        s.house.script_input = s.input;
        s.house.text = Text("Buy the house?", "House bought", "Saved", "Save");
        s.house.input_house = panel;
        s.house.object_0 = Make("object_0", s.house.transform).transform;
        s.house.object_1 = Make("object_1", s.house.transform).transform;
        s.house.icon_0 = Make("icon_0", s.house.transform).transform;
        s.house.icon_1 = Make("icon_1", s.house.transform).transform;
        sc_vehicle car = Car("Car", Vector3.zero);
        Host.Prefab(car.gameObject);
        // A child of the house at local (5, 0, 0), so with the house unrotated it stands at world
        // (5, 0, 12).
        sc_car_spawner spawner = Add<sc_car_spawner>("spawn_car", s.house.transform, new Vector3(5, 0, 0));
        spawner.car = car.transform;
        s.house.spawn_car = spawner.transform;
        return s;
    }

    /// <summary>What the physics engine reports for the player's collider against the trigger spheres.</summary>
    public void Triggers()
    {
        // Only triggers on active objects take part: FindObjectsOfType skips objects that are
        // inactive in the hierarchy, such as anything under the siren.
        var body = player.GetComponent<SphereCollider>();
        foreach (SphereCollider t in Object.FindObjectsOfType<SphereCollider>().Where(c => c.isTrigger))
        {
            // A sphere-to-sphere test on transform positions: with the house at (0, 0, 12) and the
            // player at (0, 0, 9) the distance is 3, below 3 + 0.7, so they overlap.
            bool now = Vector3.Distance(t.transform.position, player.position) < t.radius + body.radius;
            // HashSet.Add is true only the first time, giving OnTriggerEnter on the first
            // overlapping call and OnTriggerStay after; Remove is false for a trigger never
            // entered, so OnTriggerExit only follows an Enter. DontRequireReceiver keeps triggers
            // without a handler from logging an error.
            if (now) t.SendMessage(inside.Add(t) ? "OnTriggerEnter" : "OnTriggerStay", body, SendMessageOptions.DontRequireReceiver);
            else if (inside.Remove(t)) t.SendMessage("OnTriggerExit", body, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Runs frames of 0.02 s for the given game time.</summary>
    public void Run(float seconds)
    {
        // The 0.001 slack absorbs float drift in the summed step: for 0.1 s, t takes 0, 0.02,
        // 0.04, 0.06 and 0.08, five frames, and a t near 0.1 fails the test; zero or less runs no
        // frame.
        for (float t = 0; t < seconds - 0.001f; t += 0.02f)
        {
            // Triggers runs before each frame, so its messages reflect the positions left by the
            // previous frame.
            Triggers();
            Host.Frame(0.02f);
        }
    }
}
