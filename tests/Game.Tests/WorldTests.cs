/*
 * Builds small scenes around single world scripts and checks each one through its triggers, timers
 * and saved values. The scripts cover hiring band members, buying and saving houses, hit areas,
 * the minimap, missions, teleports, the bridge and traffic light, fire, lanterns, water, boat
 * points and a few one-job scripts. Trigger and collision messages are sent straight to objects
 * with SendMessage, with body standing for the player. The Missions and Enter helpers build a
 * two-mission setup and walk the player through the current marker.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void TheShopHiresBandMembersWhoLeaveWhenDead()
    {
        Run(0.1f);
        var bands = Scene.Add<sc_bands>("Bands");
        bands.player_sc = s.player_sc;
        bands.script_game = s.game_sc;
        bands.script_input = s.input;
        bands.gui = Scene.Make("gui").transform;
        bands.lab_info = Scene.Add<gui_label>("info");
        bands.lab_price = Scene.Add<gui_label>("price");
        bands.lab_help = Scene.Add<gui_label>("help");
        bands.button = Scene.Add<Button>("hire");
        bands.text = new[] { new ClassLanguage { language = new[] { "Band", "Hired" } } };
        bands.spawn_point = Scene.Make("spawn", null, new Vector3(5, 0, 5)).transform;
        sc_man member = Scene.Man("Member", Vector3.zero);
        member.gameObject.AddComponent<sc_band>();
        member.GetComponent<sc_weapon>().weapon = new List<ClassWeapon> { new ClassWeapon(), new ClassWeapon { index = 1 } };
        // Host.Prefab takes the member out of the scene, so he serves only as the template the
        // shop copies.
        Host.Prefab(member.gameObject);
        bands.mans = new[] { member.transform };
        s.player_sc.money = 100000;
        Run(0.02f);
        bands.button.down_pressed = true;
        bands.SendMessage("OnTriggerStay", body);
        Run(0.6f);
        Transform hired = s.player_sc.band.Single();
        // One hire costs 10000 (100000 to 90000). The member gets the player as boss, holds his
        // second weapon, gets a minimap marker and shows at 100% in the band list.
        Assert.Equal(("10000 $", 90000), (bands.lab_price.text, s.player_sc.money));
        Assert.Same(s.player, hired.GetComponent<sc_band>().boss);
        Assert.Equal(1, hired.GetComponent<sc_weapon>().weapon_index);
        Assert.Same(hired, s.minimap.minimap_objects.Single().GetComponent<sc_minimap_object>().target);
        Assert.Equal(new[] { "100%" }, s.player_sc.inv_band.price);
        hired.GetComponent<sc_man>().Damage(2000, 0, Vector3.zero, Vector3.zero, null);
        Run(0.1f);
        Assert.Empty(s.player_sc.band);
        Assert.False(hired);
        for (int i = 0; i < 6; i++)
        {
            bands.button.down_pressed = true;
            bands.SendMessage("OnTriggerStay", body);
            Run(0.02f);
        }
        // Six hire attempts stop at five members: 90000 - 5 × 10000 = 40000.
        Assert.Equal((5, 40000), (s.player_sc.band.Count, s.player_sc.money));
    }

    [Fact]
    public void AHouseIsBoughtAndSavedAsTheStart()
    {
        sc_house second = Object.Instantiate(s.house);
        second.index = 2;
        second.transform.position = new Vector3(0, 0, -12);
        Run(0.1f);
        s.player_sc.money = 20000;
        s.player.position = s.house.transform.position;
        Run(0.1f);
        Assert.Equal("10000 $", s.input.label_3.text);
        s.input.houseBuyButton.down_pressed = true;
        Run(0.1f);
        // Standing at the house with 20000, the player sees the 10000 price and pays it. house_1
        // is saved as 1, and the house swaps object_0 for object_1.
        Assert.Equal((1, 10000), (PlayerPrefs.GetInt("house_1"), s.player_sc.money));
        Assert.False(s.house.object_0.gameObject.activeSelf);
        Assert.True(s.house.object_1.gameObject.activeSelf);
        Assert.True(Drawn("House bought"));
        Run(3.1f);
        Assert.False(Drawn("House bought"));
        s.input.houseSaveButton.down_pressed = true;
        Run(0.1f);
        // Saving the house as the start stores it in start_house2 and brings out one vehicle,
        // which goes again once that save is cleared.
        Assert.Equal(1, PlayerPrefs.GetInt("start_house2"));
        Assert.Single(Object.FindObjectsOfType<sc_vehicle>());
        PlayerPrefs.SetInt("start_house2", 0);
        Run(0.1f);
        Assert.Empty(Object.FindObjectsOfType<sc_vehicle>());
        s.player.position = second.transform.position;
        Run(0.1f);
        // At the second house the buy controls show, but nothing is paid or saved without a press.
        Assert.Equal((0, 10000), (PlayerPrefs.GetInt("house_2"), s.player_sc.money));
        Assert.True(s.house.input_house.gameObject.activeSelf);
    }

    [Fact]
    public void AHitAreaShowsItsObjectsWhileThePlayerIsInside()
    {
        var area = Scene.Add<sc_hitarea>("Area");
        GameObject thing = Scene.Make("thing");
        thing.SetActive(false);
        area.objects = new[] { thing.transform };
        Run(0.1f);
        // The area's objects are shown on a stay message and hidden again on exit.
        area.SendMessage("OnTriggerStay", body);
        Assert.True(thing.activeSelf);
        area.SendMessage("OnTriggerExit", body);
        Assert.False(thing.activeSelf);
    }

    [Fact]
    public void TheMinimapFollowsTheCameraWithOneMarkerPerTarget()
    {
        Run(0.1f);
        Transform far = Scene.Make("Far", null, new Vector3(0, 0, 300)).transform;
        Transform near = Scene.Make("Near", null, new Vector3(10, 0, 0)).transform;
        s.game_sc.CreateMinimapObject(0, far, far.position);
        s.game_sc.CreateMinimapObject(0, far, far.position);
        // The repeated call for far is ignored, so three calls give two markers.
        s.game_sc.CreateMinimapObject(0, near, near.position);
        s.cam.transform.eulerAngles = new Vector3(0, 90, 0);
        Run(0.1f);
        Assert.Equal(2, s.minimap.minimap_objects.Count);
        Assert.Equal(far.position, s.minimap.minimap_objects[0].position);
        Assert.Equal(s.cam.transform.position, s.minimap.transform.position);
        // The minimap sits at the camera's position and turns with its 90° yaw.
        Assert.Equal(90, s.minimap.transform.eulerAngles.y, 3);
        Camera mini = s.minimap.transform.Find("MiniCamera").GetComponent<Camera>();
        // The minimap camera takes 0.175 of the screen width, 224 of 1280 pixels.
        Assert.Equal(Screen.width * 0.175f, mini.pixelRect.width);
        Texture2D arrow = s.minimap.minimap_object[0].GetComponent<sc_minimap_object>().tex_arrow;
        Assert.Single(GUI.drawn, d => d.texture == arrow);
        Object.Destroy(near.gameObject);
        Run(0.1f);
        // Destroying near leaves its marker dead, so only one live marker remains.
        Assert.Single(s.minimap.minimap_objects, m => m);
        s.game_sc.DeleteMinimapObject(far, null);
        Assert.DoesNotContain(s.minimap.minimap_objects, m => m);
        s.game_sc.CreateMinimapObject(0, far, far.position);
        s.game_sc.DeleteAllMinimapObject();
        Assert.Empty(s.minimap.minimap_objects);
        s.game_sc.CreateMinimapObject(0, null, new Vector3(0, 0, 500));
        Run(0.1f);
        Assert.True(s.minimap.minimap_objects[0]);
        // A marker with no target stays at the position it was given.
        Assert.Equal(new Vector3(0, 0, 500), s.minimap.minimap_objects[0].position);
    }

    /// <summary>
    /// Saves saved as the current mission and builds two missions, each with a collider marker at z
    /// 20 or 30, a points object and one event step, plus the restart buttons, timer, labels and
    /// texts; the 1.2 s run lets the missions set themselves up.
    /// </summary>
    sc_missions Missions(int saved)
    {
        Run(0.1f);
        PlayerPrefs.SetInt("mission2", saved);
        var ms = Scene.Add<sc_missions>("Missions");
        for (int r = 0; r < 2; r++)
        {
            var m = Scene.Add<sc_mission>("Mission_" + r, ms.transform);
            Scene.Add<sc_trigger>("collider", m.transform, new Vector3(0, 0, 20 + r * 10));
            Scene.Make("points", m.transform);
            m.@event.Add(Scene.Make("step", m.transform).transform);
        }
        ms.button_restart = Scene.Add<Button>("restart");
        ms.button_restrt_text = Scene.Add<Button>("restart_text");
        ms.label_timer = Scene.Add<gui_label>("timer");
        ms.label_0 = Scene.Add<gui_label>("label_0");
        ms.label_1 = Scene.Add<gui_label>("label_1");
        ms.text_mc = new[] { null, new ClassLanguage { language = new[] { "Done", "Failed" } } };
        ms.text_event = new[] { "", "Go there" };
        Run(1.2f);
        return ms;
    }

    /// <summary>The player walks through the mission's marker.</summary>
    void Enter(sc_missions ms)
    {
        // The current mission's marker is its child named collider, so mission_num picks which
        // marker is entered.
        Transform marker = ms.transform.GetChild(ms.mission_num).Find("collider");
        marker.SendMessage("OnTriggerEnter", body);
        Run(0.05f);
        marker.SendMessage("OnTriggerExit", body);
    }

    [Fact]
    public void AMissionStartsFromItsMarkerAndCompletes()
    {
        sc_missions ms = Missions(1);
        Transform mission = ms.transform.GetChild(1);
        // With 1 saved, mission 0 is hidden and only mission 1's marker is on the minimap.
        Assert.False(ms.transform.GetChild(0).gameObject.activeSelf);
        Assert.Same(mission.Find("collider"), s.minimap.minimap_objects.Single().GetComponent<sc_minimap_object>().target);
        Enter(ms);
        Assert.True(mission.Find("step").gameObject.activeSelf);
        Assert.Empty(s.minimap.minimap_objects);
        ms.button_restrt_text.down_pressed = true;
        Run(0.05f);
        // The restart-text button shows the current step's text, text_event[1].
        Assert.True(Drawn("Go there"));
        Tap(KeyCode.N);
        Run(0.05f);
        // N is expected to complete the mission: money reaches 5000, mission2 advances to 2, and a
        // green Done label shows for under 5.1 s.
        Assert.Equal((5000, 2), (s.player_sc.money, PlayerPrefs.GetInt("mission2")));
        Assert.Equal(Color.green, ms.label_1.gui_style.normal.textColor);
        Assert.True(Drawn("Done"));
        Run(5.1f);
        Assert.False(ms.label_1.gameObject.activeSelf);
    }

    [Fact]
    public void FailureAndRestartCleanUpWhatTheMissionMade()
    {
        sc_missions ms = Missions(0);
        Enter(ms);
        Transform prop = ms.CreateObject(Scene.Make("prop").transform, Vector3.zero, Vector3.zero, 0);
        // M is expected to fail the mission. The object it made is destroyed, mission_num stays 0,
        // the label turns red and the marker returns.
        Tap(KeyCode.M);
        Run(0.05f);
        Assert.False(prop);
        Assert.Equal(0, ms.mission_num);
        Assert.Equal(Color.red, ms.label_1.gui_style.normal.textColor);
        Assert.Single(s.minimap.minimap_objects);
        Enter(ms);
        Transform foe = ms.CreateObject(Scene.Man("Foe", Vector3.zero).transform, new Vector3(5, 0, 5), Vector3.zero, 3);
        Run(0.05f);
        ms.label_1.gameObject.SetActive(false);
        ms.button_restart.down_pressed = true;
        Run(0.02f);
        Assert.False(foe);
        Assert.False(ms.label_1.gameObject.activeSelf);
        // Restart removes what the mission made, keeps the hidden result label hidden, starts the
        // first step again and leaves no live minimap marker.
        Assert.True(ms.transform.GetChild(0).Find("step").gameObject.activeSelf);
        Assert.Empty(s.minimap.minimap_objects.Where(m => m));
    }

    class Manager : MonoBehaviour
    {
        /// <summary>
        /// Records each state the teleport reports, in order.
        /// </summary>
        public List<int> states = new List<int>();
        void ActivateHouseBoolFunction(int state) => states.Add(state);
    }

    [Fact]
    public void ATeleportFadesThePlayerToItsPoint()
    {
        Run(0.1f);
        var tp = Scene.Add<sc_teleport>("Teleport");
        tp.point = Scene.Make("point", null, new Vector3(50, 0, 50)).transform;
        tp.black_patch = Scene.Add<gui_label>("patch");
        tp.black_patch.enabled = false;
        tp.object_activate = Scene.Make("on").transform;
        tp.object_activate.gameObject.SetActive(false);
        tp.object_deactivate = Scene.Make("off").transform;
        tp.house_sc = s.house;
        var manager = Scene.Add<Manager>("Manager");
        tp.TeleportsManager = manager.transform;
        sc_man other = Scene.Man("Other", new Vector3(-20, 0, 0));
        other.player = true;
        tp.SendMessage("OnTriggerEnter", body);
        tp.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        // The teleport swaps which objects are shown as soon as it is entered, before any frame
        // runs.
        Assert.True(tp.object_activate.gameObject.activeSelf);
        Assert.False(tp.object_deactivate.gameObject.activeSelf);
        Run(0.1f);
        // The black patch fades: partly opaque after 0.1 s, the player moved by 0.4 s, and the
        // fade and processing over by 0.8 s.
        Assert.InRange(tp.black_patch.alpha, 0.1f, 0.9f);
        Run(0.3f);
        Assert.Equal(new Vector3(50, 0, 50), s.player.position);
        Run(0.4f);
        Assert.False(tp.processing);
        Assert.False(tp.black_patch.enabled);
        tp.ActivateBool();
        s.house.activate = true;
        tp.ActivateBool();
        tp.DontHouseTeleport = true;
        tp.ActivateBool();
        // ActivateBool reports 2 by default, 1 once the house is active, and 0 when house teleport
        // is turned off.
        Assert.Equal(new[] { 2, 1, 0 }, manager.states);
    }

    [Fact]
    public void TheBridgeFollowsTheTrafficLight()
    {
        var light = Scene.Add<sc_trafic_light>("Light");
        var bridge = Scene.Add<sc_bridge>("Bridge");
        bridge.bridge = Scene.Make("deck").transform;
        bridge.traffic = light;
        bridge.sound = Scene.Add<AudioSource>("sound");
        Run(19.5f);
        // By 19.5 s the light is on phase 1 and the deck has risen to 15 with its sound playing.
        // By 28.5 s the light is on phase 2 and the deck is back at 0.
        Assert.Equal((1, 15f), (light.num, bridge.bridge.localPosition.y));
        Assert.True(bridge.sound.isPlaying);
        Run(9f);
        Assert.Equal((2, 0f), (light.num, bridge.bridge.localPosition.y));
    }

    [Fact]
    public void FireBurnsAManOnceASecondForFiveSeconds()
    {
        Run(0.1f);
        sc_man victim = Scene.Man("Victim", new Vector3(5, 0, 0));
        sc_man arsonist = Scene.Man("Arsonist", new Vector3(8, 0, 0));
        var fire = Scene.Add<sc_fire>("Fire", victim.transform);
        fire.root = arsonist.transform;
        Run(4.5f);
        // 4.5 s of burning takes 50 of the victim's health. The victim turns on the fire's root,
        // the arsonist, who turns on no one.
        Assert.Equal(950, victim.health);
        Assert.Same(arsonist.transform, victim.enemy);
        Assert.Null(arsonist.enemy);
        Run(1f);
        Assert.False(fire);
    }

    [Fact]
    public void FireBurnsVehiclesAndBreakablesAndMenWithNoSource()
    {
        sc_vehicle car = Scene.Car("Car", Vector3.zero);
        Scene.Add<sc_fire>("Fire", car.transform);
        sc_man man = Scene.Man("Man", new Vector3(5, 0, 0));
        Scene.Add<sc_fire>("Fire", man.transform);
        var crate = Scene.Add<sc_object_death>("Crate");
        crate.health = 15;
        Scene.Add<sc_fire>("Fire", crate.transform);
        Run(0.1f);
        // In the first 0.1 s the crate drops from 15 to 5, the man from 1000 to 990, and the car
        // reaches 900.
        Assert.Equal((900, 5f, 990), (car.health, crate.health, man.health));
        Run(1f);
        Assert.False(crate);
    }

    [Fact]
    public void AHitLanternGoesOutFifteenSecondsLater()
    {
        GameObject lantern = Scene.Make("Lantern");
        lantern.tag = "Lantern";
        s.game_sc.lanternsList.Add(lantern.transform);
        var truck = Scene.Add<sc_Desapire>("Truck");
        Run(0.1f);
        truck.SendMessage("OnCollisionEnter", new Collision(lantern));
        Run(14.8f);
        Assert.True(lantern.activeSelf);
        Run(0.4f);
        // The lantern is still lit at 14.9 s and out by 15.3 s.
        Assert.False(lantern.activeSelf);
    }

    [Fact]
    public void WaterSplashesByMassAndSpeedAndFloatsSwimmers()
    {
        var water = Scene.Add<sc_water_physic>("Water", null, new Vector3(0, 10, 0));
        water.sound_hit = new AudioClip();
        water.force = 10;
        sc_man swimmer = Scene.Man("Swimmer", new Vector3(0, 9.5f, 0));
        Run(0.1f);
        Rigidbody rb = swimmer.GetComponent<Rigidbody>();
        Collider c = swimmer.GetComponent<Collider>();
        rb.velocity = new Vector3(0, -1, 0);
        water.SendMessage("OnTriggerEnter", c);
        // Falling at 1 is too slow to splash; falling at 6 plays the splash at full volume.
        Assert.Empty(AudioSource.played);
        rb.velocity = new Vector3(0, -6, 0);
        water.SendMessage("OnTriggerEnter", c);
        Assert.Equal(1f, AudioSource.played.Single().volume);
        water.SendMessage("OnTriggerStay", c);
        Run(0.02f);
        Assert.Equal("swim", swimmer.doing);
        // Staying in the water switches the man to swimming and takes his fall from -6 to -1.7 in
        // one 0.02 s run.
        Assert.Equal(-1.7f, rb.velocity.y, 3);
    }

    [Fact]
    public void BoatPointsRegisterWithTheirNeighbours()
    {
        var a = Scene.Add<sc_boat_point>("A");
        var b = Scene.Add<sc_boat_point>("B", null, new Vector3(10, 0, 0));
        a.point = new ClassPointCar();
        b.point = new ClassPointCar();
        a.near_point = new[] { b.transform };
        b.near_point = new[] { a.transform };
        Run(0.1f);
        List<ClassPointCar> path = s.game.GetComponent<sc_patches>().point_car;
        // Each point is stored in sc_patches.point_car in the order added, and its neighbours are
        // kept as indices into that list.
        Assert.Equal(new[] { 1 }, path[0].near_point);
        Assert.Equal(new[] { 0 }, path[1].near_point);
        Assert.True(path[1].boat);
        Assert.Equal(new Vector3(10, 0, 0), path[1]._position);
        a.SendMessage("OnDrawGizmos");
        a.SendMessage("OnDrawGizmosSelected");
        // The selected view adds a line after the sphere of radius 10, and Gizmos.drawn records
        // lines with radius 0.
        Assert.Equal(new[] { 10f, 0f }, Gizmos.drawn.Select(d => d.radius));
    }

    [Fact]
    public void SmallScriptsDoTheirOneThing()
    {
        var hide = Scene.Add<sc_active_false>("Hide");
        var recorder = Scene.Add<sc_trigger>("Recorder");
        var flag = Scene.Add<te>("Test");
        flag.gameObject.AddComponent<sc_test>();
        Run(0.9f);
        // perdew is set by 0.9 s, and the hide script switches its object off between 0.9 s and
        // 1.1 s.
        Assert.True(flag.perdew);
        Assert.True(hide.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(hide.gameObject.activeSelf);
        recorder.SendMessage("OnTriggerEnter", body);
        // The trigger keeps the player's transform while he is inside and null after he leaves.
        Assert.Same(s.player, recorder.collision);
        recorder.SendMessage("OnTriggerExit", body);
        Assert.Null(recorder.collision);
    }
}
