/*
 * Checks the player's own script. It covers restoring the saved money, weapons, armour and
 * parachute at start, the HUD labels and overlays, money changes and their popup, and buying from
 * shops, houses and zones. It also covers the aim lock on a foe and death. Saved values live in
 * PlayerPrefs under keys such as money2 and weapon_2, which a test either sets before the first
 * Run, so the start code reads them, or reads back afterwards to see what was written.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void StartRestoresTheSaveAndFadesIn()
    {
        PlayerPrefs.SetInt("money2", 700);
        // weapon_2 set to 4 is expected to come back as a Rifle with 4 clips, while the hands at
        // index 0 stay selected.
        PlayerPrefs.SetInt("weapon_2", 4);
        PlayerPrefs.SetInt("armor2", 300);
        PlayerPrefs.SetInt("parachute2", 1);
        Run(0.1f);
        Assert.Equal(700, s.player_sc.money);
        Assert.Equal(new[] { "Hands", "Rifle" }, s.weapon.weapon.Select(w => w._name));
        Assert.Equal(4, s.weapon.weapon[1].clips);
        Assert.Equal(0, s.weapon.weapon_index);
        Assert.Equal(300, s.man.armor);
        Assert.True(s.man.parachute);
        // The screen starts fully black, and the patch is switched off once the fade ends, within
        // 2.5 s.
        Assert.Equal(1, s.player_sc.black_patch.alpha);
        Run(2.5f);
        Assert.False(s.player_sc.black_patch.enabled);
    }

    [Fact]
    public void HudShowsHealthArmourWeaponStarsAndScope()
    {
        Run(0.1f);
        s.weapon.WeaponGive(2, true, 0, 0);
        s.man.Damage(250, 0, Vector3.zero, Vector3.zero, null);
        s.man.GiveArmor(500);
        s.man.danger = true;
        s.man.wanted_score = 250;
        Run(0.1f);
        sc_player p = s.player_sc;
        // Health and armour show a tenth of their value, so 1000 - 250 = 750 shows 75 and 500
        // armour shows 50. A wanted score of 250 picks star texture index 2.
        Assert.Equal(("75", "50", "Rifle", "5 / 2"), (p.label_health.text, p.label_armor.text, p.label_weapon_name.text, p.label_bullets.text));
        Assert.Same(p.tex_wanted_stars[2], p.label_stars.texture);
        Assert.True(p.label_cross.enabled);
        s.input.aim = true;
        Run(0.1f);
        Assert.False(p.label_cross.enabled);
        Assert.Equal(2, s.cam.index);
        // Aiming swaps the cross for the scope texture, drawn as wide as the screen is high (720),
        // and moves the camera to index 2.
        Assert.Contains(GUI.drawn, d => d.texture == p.cross_texture[1] && d.rect.width == Screen.height);
        sc_man[] foes = Enumerable.Range(0, 5).Select(i => Scene.Man("Foe", new Vector3(i * 3, 0, -30))).ToArray();
        Run(0.02f);
        foreach (sc_man foe in foes) foe.Damage(2000, 0, Vector3.zero, Vector3.zero, s.player);
        Run(0.02f);
        Assert.Same(p.tex_wanted_stars[6], p.label_stars.texture);
    }

    [Fact]
    public void MoneyIsSavedAndPoppedUp()
    {
        Run(0.1f);
        // RightControl is expected to add 2000, save it under money2 at once and show a green
        // popup.
        Tap(KeyCode.RightControl);
        Assert.Equal(2000, PlayerPrefs.GetInt("money2"));
        Assert.Equal(("+2000 $", Color.green), (s.input.money_add.text, s.input.money_add.gui_style.normal.textColor));
        s.input.money_bonus = 300;
        Run(0.1f);
        Assert.Equal(2300, s.player_sc.money);
        s.player_sc.MoneyAdd(-100);
        Run(0.02f);
        // A loss shows in red with a minus sign. The popup is gone within 3 s, and the total 2000
        // + 300 - 100 = 2200 is saved.
        Assert.Equal(("-100 $", Color.red), (s.input.money_add.text, s.input.money_add.gui_style.normal.textColor));
        Assert.True(s.input.money_add.enabled);
        Run(3f);
        Assert.False(s.input.money_add.enabled);
        Assert.Equal(2200, PlayerPrefs.GetInt("money2"));
    }

    [Fact]
    public void LookingAtAnItemBuysIt()
    {
        Run(0.1f);
        s.player_sc.money = 1000;
        Run(0.1f);
        // With 1000 in hand, the pistol in view is priced at 500. Buying it saves 3 under weapon_1
        // and selects the pistol.
        Assert.Equal("(Pistol) 500 $", s.player_sc.label_price.text);
        Assert.True(s.input.weapon_shop.gameObject.activeSelf);
        s.input.weapon_buy = true;
        Run(0.1f);
        Assert.Equal(500, s.player_sc.money);
        Assert.Equal(3, PlayerPrefs.GetInt("weapon_1"));
        Assert.Equal("Pistol", s.weapon.weapon[s.weapon.weapon_index]._name);
    }

    [Fact]
    public void AFreeItemIsTakenOnceAndAddsClips()
    {
        Run(0.1f);
        s.weapon.WeaponGive(1, false, 0, 0);
        s.shop.price = 0;
        Run(0.1f);
        Input.held.Add(KeyCode.B);
        Run(0.02f);
        // A free item is taken with B and then removed. weapon_1 reaches 6 while the list stays at
        // two, so a weapon already owned is added to rather than listed twice.
        Assert.False(s.shop);
        Assert.Equal(6, PlayerPrefs.GetInt("weapon_1"));
        Assert.Equal(2, s.weapon.weapon.Count);
    }

    [Fact]
    public void PurchasesAreRefused()
    {
        Run(0.1f);
        s.player_sc.money = 5000;
        s.shop.armor = true;
        // Each buy is refused in turn: armour already full at 1000, a parachute already held, 499
        // for a 500 pistol, and a house that 499 cannot pay for. Money and house_1 stay unchanged.
        s.man.GiveArmor(1000);
        s.input.weapon_buy = true;
        Run(0.02f);
        s.shop.armor = false;
        s.shop.parachute = true;
        s.man.GiveParachute();
        s.input.weapon_buy = true;
        Run(0.02f);
        Assert.Equal(5000, s.player_sc.money);
        s.shop.parachute = false;
        s.player_sc.money = 499;
        s.input.weapon_buy = true;
        Run(0.02f);
        Assert.Single(s.weapon.weapon);
        s.player.position = s.house.transform.position;
        s.input.houseBuyButton.down_pressed = true;
        Run(0.1f);
        Assert.Equal((499, 0), (s.player_sc.money, PlayerPrefs.GetInt("house_1")));
    }

    [Fact]
    public void ZoneHealsOrBribesForItsPrice()
    {
        Run(0.1f);
        var zone = Scene.Add<ZoneSailing>("Zone");
        zone.TraderHotdogs = Scene.Make("Trader", null, new Vector3(20, 0, 20));
        zone.ButtonSail = Scene.Add<Button>("Sail");
        zone.CostZone = 50;
        sc_man cop = Scene.Man("Cop", new Vector3(10, 0, 0));
        Run(0.02f);
        zone.SendMessage("OnTriggerEnter", body);
        // Entering the zone hands its cost of 50 to the player script, which then charges it for
        // heals and bribes.
        Assert.Equal(50, s.player_sc.CostZone);
        s.player_sc.money = 1000;
        s.man.health = 400;
        s.input.buyHeal = true;
        Run(0.02f);
        // A heal restores full health, 400 to 1000, for 50.
        Assert.Equal((1000, 950), (s.man.health, s.player_sc.money));
        zone.CorruptCop = true;
        zone.SendMessage("OnTriggerEnter", body);
        cop.enemy = s.player;
        s.man.wanted_score = 300;
        s.man.danger = true;
        s.input.buyHeal = true;
        Run(0.02f);
        // In a zone with a corrupt cop, the same button bribes instead. The wanted score and
        // danger clear, another 50 goes (950 to 900), and the cop drops the player as his enemy.
        Assert.Equal((0, false, 900), (s.man.wanted_score, s.man.danger, s.player_sc.money));
        Assert.Null(cop.enemy);
        zone.SendMessage("OnTriggerExit", body);
        Assert.Equal(0, s.player_sc.CostZone);
        Assert.False(zone.ButtonSail.gameObject.activeSelf);
    }

    [Fact]
    public void FiringLocksOnTheManInSightUntilHeDies()
    {
        StartArmed();
        sc_man foe = Scene.Man("Foe", new Vector3(0.4f, 0, 8));
        s.input.aim = true;
        Run(5.2f);
        // After 5.2 s of aiming, the player is locked on the foe in sight, whose health bar is
        // drawn in green; the foe's death clears the lock.
        Assert.Same(foe.transform, s.player_sc.enemy);
        Assert.Contains(GUI.drawn, d => d.texture == s.player_sc.tex_healthbar2 && d.color.Equals(Color.green));
        foe.Damage(2000, 0, Vector3.zero, Vector3.zero, null);
        Run(0.2f);
        Assert.Null(s.player_sc.enemy);
    }

    [Fact]
    public void ThePlayerNeverLocksOnHimself()
    {
        Run(0.1f);
        s.player_sc.mobile = false;
        Run(4.9f);
        Input.held.Add(KeyCode.Mouse0);
        // Firing by mouse with no one in sight must not lock on the player himself.
        Run(0.3f);
        Assert.Null(s.player_sc.enemy);
    }

    [Fact]
    public void DeathSlowsTimeThenReloads()
    {
        Run(0.1f);
        s.man.Damage(2000, 0, Vector3.zero, Vector3.zero, null);
        Assert.True(s.player_sc.label_death.enabled);
        Assert.False(s.input.gameObject.activeSelf);
        // Death shows its label, hides the touch controls, slows time to 0.3 and frees the camera.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Null(s.cam.target);
        Run(6f);
        Assert.Null(Application.levelAsked);
        Run(1f);
        // The reload comes only after more than 6 s: the Loading level is asked for and time runs
        // at full speed again.
        Assert.Equal(("Loading", 1f), (Application.levelAsked, Time.timeScale));
    }

    [Fact]
    public void HelpAndHitOverlaysComeAndGo()
    {
        Run(0.1f);
        s.player_sc.HelpActive("read me");
        s.player_sc.Hit();
        s.player_sc.help.Add(new ClassHelp { text = "first" });
        s.player_sc.help.Add(new ClassHelp { text = "second" });
        s.player_sc.HelpFalse();
        Run(0.02f);
        Assert.True(Drawn("read me"));
        Assert.Contains(GUI.drawn, d => d.texture == s.player_sc.tex_hit);
        // With the screen 1280 wide, the last help entry is drawn twice, at 1130 and 1133, and the
        // earlier entry not at all.
        Assert.Equal(new[] { Screen.width - 150f, Screen.width - 147f }, GUI.drawn.Where(d => d.text == "second").Select(d => d.rect.x));
        Assert.False(Drawn("first"));
        s.player_sc.HelpActiveFalse();
        Run(0.6f);
        // The help text and the hit flash are both gone within 0.6 s.
        Assert.False(Drawn("read me"));
        Assert.DoesNotContain(GUI.drawn, d => d.texture == s.player_sc.tex_hit);
    }
}
