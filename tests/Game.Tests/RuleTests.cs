/*
 * Checks two game rules: damage passes through armour before health and kills only once, and
 * boarding picks the nearest car that still has a free seat.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void DamageGoesThroughArmourAndKillsOnce()
    {
        Run(0.1f);
        sc_man foe = Scene.Man("Foe", new Vector3(0, 0, 5));
        Run(0.02f);
        foe.armor = 300;
        foe.Damage(500, 1, Vector3.zero, Vector3.zero, s.player);
        // 300 armour absorbs the first 300 of 500, so health drops by 200 to 800, which is 80
        // percent.
        Assert.Equal((0, 800, 80), (foe.armor, foe.health, foe.health_100));
        foe.Damage(2000, 1, Vector3.zero, Vector3.zero, s.player);
        foe.Damage(2000, 1, Vector3.zero, Vector3.zero, s.player);
        // The extra lethal hit is ignored, so the kill adds its 100 to the player's wanted score
        // only once.
        Assert.Equal((true, "death", 100, true), (foe.death, foe.doing, s.man.wanted_score, s.man.danger));
        s.man.GiveArmor(200);
        s.man.Damage(50, 0, Vector3.zero, Vector3.zero, foe.transform);
        Assert.Equal((150, 1000), (PlayerPrefs.GetInt("armor2"), s.man.health));
    }

    [Fact]
    public void BoardingTakesTheNearestCarWithAFreeSeat()
    {
        Run(0.1f);
        sc_vehicle full = Scene.Car("Full", new Vector3(3, 0, 0));
        sc_vehicle free = Scene.Car("Free", new Vector3(-6, 0, 0));
        Scene.Car("Far", new Vector3(0, 0, 30));
        full.place[0].man = full.place[1].man = Scene.Make("someone").transform;
        free.place[0].man = Scene.Make("driver").transform;
        Run(0.02f);
        s.man.FindVehicle(true);
        Run(2f);
        Assert.Equal("sit_vehicle", s.man.doing);
        // The full car is nearer but has no seat, so the free car's passenger seat is taken and
        // its driver kept.
        Assert.Same(free.place[1], s.man.vehicle_place);
        Assert.NotSame(s.player, free.driver);
    }
}
