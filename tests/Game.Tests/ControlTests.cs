/*
 * Drives the player through the touch flags on s.input and, once player_sc.mobile is false,
 * through Input keys and axes. It checks running, weapon switching, shooting and punching, jumping
 * and parachuting, and getting into, driving and leaving cars. Each input is set just before the
 * Run that should act on it, and most are cleared right after, so each assertion sees the effect
 * of one burst of input.
 */
using UnityEngine;
using Xunit;

public class ControlTests : GameTest
{
    [Fact]
    public void TouchRunsShootsJumpsAndBoards()
    {
        Run(0.1f);
        s.weapon.WeaponGive(2, false, 0, 0);
        s.man.GiveParachute();
        sc_man foe = Scene.Man("Foe", new Vector3(0.4f, 0, 8));
        // A movement of (0, -1) is expected to carry the player 0.5 to 1.5 along +z in 0.2 s.
        s.input.movement = new Vector2(0, -1);
        Run(0.2f);
        s.input.movement = new Vector2(0, 0);
        Assert.InRange(s.player.position.z, 0.5f, 1.5f);
        s.input.weapon_next = true;
        Run(0.02f);
        Assert.Equal(1, s.weapon.weapon_index);
        Run(0.02f);
        s.input.fire = true;
        Run(0.5f);
        s.input.fire = false;
        // Half a second of fire is expected to leave 4 rounds in the magazine and the foe at 500
        // of his 1000 health.
        Assert.Equal((4, 500), (s.weapon.weapon[1].bullets, foe.health));
        s.input.jump = true;
        Run(0.1f);
        Assert.Equal("fall", s.man.doing);
        Assert.True(s.player.position.y > 0);
        s.player_sc.but_parachute.down_pressed = true;
        Run(0.02f);
        Assert.Equal("parachute", s.man.doing);
        Run(1.5f);
        // After 1.5 s under the parachute the player has landed: no action and height 0.
        Assert.Equal(("", 0f), (s.man.doing, s.player.position.y));
        s.input.jump = true;
        Run(0.1f);
        Assert.Equal("fall", s.man.doing);
        Run(1.5f);
        sc_vehicle car = Scene.Car("Car", s.player.position + new Vector3(3, 0, 0));
        Run(0.02f);
        s.input.sit_car = true;
        Run(1.5f);
        Assert.Equal("sit_vehicle", s.man.doing);
        Assert.Same(s.player, car.driver);
    }

    [Fact]
    public void AnEmptyGunGivesWayAndHandsFight()
    {
        StartArmed();
        // With neither bullets nor clips left in weapon 1, one frame of fire is expected to switch
        // to index 0, the hands.
        s.weapon.weapon[1].bullets = 0;
        s.weapon.weapon[1].clips = 0;
        s.input.fire = true;
        Run(0.02f);
        s.input.fire = false;
        Assert.Equal(0, s.weapon.weapon_index);
        sc_man foe = Scene.Man("Foe", new Vector3(0, 0, 1.5f));
        Run(0.02f);
        // A punch from 1.5 m is expected to take 100 of the foe's 1000 health and make him turn on
        // the player.
        s.input.fire_down = true;
        Run(0.02f);
        Assert.Equal(900, foe.health);
        Assert.Same(s.player, foe.enemy);
        Run(0.5f);
        s.input.jump = true;
        Run(0.02f);
        Assert.Equal("fall", s.man.doing);
    }

    [Fact]
    public void KeyboardRunsSprintsShootsReloadsAndFalls()
    {
        Run(0.1f);
        s.player_sc.mobile = false;
        Input.axes["Vertical"] = 1;
        Input.held.Add(KeyCode.LeftShift);
        // With LeftShift held the run is faster than by touch, covering 1.5 to 2.5 along +z in the
        // same 0.2 s.
        Run(0.2f);
        Input.axes.Clear();
        Assert.True(s.man.runing);
        Assert.InRange(s.player.position.z, 1.5f, 2.5f);
        // LeftControl is expected to drop the top speed to 1.
        Tap(KeyCode.LeftControl);
        Assert.Equal(1, s.man.speed_max);
        s.weapon.WeaponGive(1, false, 0, 0);
        sc_man foe = Scene.Man("Foe", new Vector3(0.4f, 0, 8));
        Input.axes["Mouse ScrollWheel"] = 1;
        Run(0.02f);
        Input.axes.Clear();
        Assert.Equal(1, s.weapon.weapon_index);
        Run(0.02f);
        Input.held.Add(KeyCode.Mouse0);
        Run(0.1f);
        Input.held.Remove(KeyCode.Mouse0);
        Assert.Equal(900, foe.health);
        Tap(KeyCode.R);
        Assert.True(s.weapon.reload);
        // After 1.6 s the reload has finished, with 12 rounds loaded and 2 clips left.
        Run(1.6f);
        Assert.Equal((12, 2), (s.weapon.weapon[1].bullets, s.weapon.weapon[1].clips));
        // J is expected to hurt the player by 200, from 1000 to 800, and T to throw him into the
        // ragdoll.
        Tap(KeyCode.J);
        Assert.Equal(800, s.man.health);
        Tap(KeyCode.T);
        Assert.Equal("ragdoll", s.man.doing);
    }

    [Fact]
    public void KeyboardDrives()
    {
        Run(0.1f);
        s.player_sc.mobile = false;
        sc_vehicle car = Scene.Car("Car", new Vector3(3, 0, 0));
        Run(0.02f);
        Tap(KeyCode.E);
        Run(1f);
        Assert.Same(s.player, car.driver);
        Assert.True(car.engine_work);
        // P toggles the engine, so two taps leave it running again.
        Tap(KeyCode.P);
        Assert.False(car.engine_work);
        Tap(KeyCode.P);
        Assert.True(car.engine_work);
        Input.axes["Vertical"] = 1;
        Run(1f);
        Input.axes.Clear();
        Assert.True(car.transform.position.z > 1);
        Assert.True(Vector3.Distance(car.transform.position, s.player.position) < 0.5f);
        // Holding Space for 0.2 s is expected to brake the car to a standstill.
        Input.held.Add(KeyCode.Space);
        Run(0.2f);
        Input.held.Remove(KeyCode.Space);
        Assert.Equal(0, car.speed);
        Tap(KeyCode.H);
        Assert.True(car.sirena.gameObject.activeSelf);
        Tap(KeyCode.O);
        Assert.Equal(1, car.transform.position.y, 3);
        Tap(KeyCode.E);
        Assert.Equal("", s.man.doing);
        Assert.Null(car.driver);
        Assert.Null(car.place[0].man);
    }

    [Fact]
    public void TouchDrivingEasesButtonsCyclesCamerasAndEmptiesTheCar()
    {
        Run(0.1f);
        sc_vehicle car = Scene.Car("Car", new Vector3(3, 0, 0));
        sc_man friend = Scene.Man("Friend", new Vector3(3, 0, -3));
        Run(0.02f);
        // The player asks first, so he takes the driver's seat and the friend gets place 1.
        s.man.FindVehicle(true);
        Run(0.02f);
        friend.FindVehicle(true);
        Run(1f);
        Assert.Same(car.place[1], friend.vehicle_place);
        Assert.Same(s.player, car.driver);
        Assert.True(s.input.car_control.gameObject.activeSelf && s.input.backCameraButton.gameObject.activeSelf && s.input.backCameraButton2.gameObject.activeSelf);
        Assert.Same(s.cam.cameras_vehicle[0], s.cam.camera_type);
        s.input.car_forward = true;
        Run(0.04f);
        // The throttle eases in rather than jumping, and after 0.04 s it lies between 0.5 and 1.
        Assert.InRange(car.throttle, 0.5f, 1);
        s.input.car_left = true;
        Run(0.02f);
        // Steering left is negative and also eases, lying between -0.2 and -0.05 after one 0.02 s
        // run.
        Assert.InRange(car.steer, -0.2f, -0.05f);
        car.camera_type[1].target = Scene.Make("rear", car.transform).transform;
        s.input.camera = true;
        Run(0.02f);
        Assert.Equal(1, s.cam.index);
        Assert.Same(s.cam.cameras_vehicle[1], s.cam.camera_type);
        Assert.Same(car.camera_type[1].target, s.cam.target);
        // One sit_car press empties the car: driver and passenger both leave, and the camera goes
        // back to the player.
        s.input.sit_car = true;
        Run(0.02f);
        Assert.Equal(("", ""), (s.man.doing, friend.doing));
        Assert.Null(car.place[1].man);
        Assert.Same(s.player, s.cam.target);
    }
}
