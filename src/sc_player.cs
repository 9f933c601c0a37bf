/*
 * Drives the player character each frame. It reads keyboard and mouse or on-screen touch input and
 * turns it into movement, melee, shooting, shop purchases and vehicle driving, acting on the
 * sc_man, sc_weapon, sc_vehicle and sc_camera components resolved in Start. It also keeps the HUD
 * labels in step with health, armor, money, ammo and wanted level. Money, owned weapons with their
 * clips, armor and parachute live in PlayerPrefs: Start and LateStart load them, and MoneyAdd and
 * shop purchases write them back. Auto-aim is split in two halves that share enemy and fire: Aim
 * reschedules itself every 0.1 s and picks a target near the centre of view, and Update turns the
 * camera toward that target while fire stays set. OnGUI draws the scope, help texts, hit flash and
 * the target's health bar, and PlayerDeath with ReSpawn slows time and then reloads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class sc_player : MonoBehaviour
{
    /// <summary>
    /// Chooses between the touch-control branches and the keyboard-and-mouse branches of Update and
    /// OnGUI. Start sets it to true whatever the Inspector holds.
    /// </summary>
    public bool mobile;
    public InputManager input_man_sc;
    public sc_weapon_info script_weapinfo;
    public Transform mobile_input;
    /// <summary>
    /// Full-screen scope images, indexed by the current weapon's cross value. OnGUI only draws one
    /// for a nonzero cross, because cross 0 means the plain crosshair label.
    /// </summary>
    public Texture2D[] cross_texture;
    public Texture2D[] cross_texture_vehicle;
    public Texture2D health_bar_tex_0;
    public Texture2D health_bar_tex_1;
    public Texture2D health_bar_tex_2;
    public Texture2D health_bar_tex_3;
    public Texture2D tex_hit;
    public Texture2D tex_naru;
    public Texture2D tex_naru_red;
    public Texture2D tex_healthbar1;
    public Texture2D tex_healthbar2;
    /// <summary>
    /// Indexed by wanted_score / 100 rounded up. It needs an entry for every index the score can
    /// reach, so a score of 300 reads entry 3.
    /// </summary>
    public Texture2D[] tex_wanted_stars;
    public GUIStyle gs_cross_dis;
    public GUIStyle gs_bullets;
    public GUIStyle gstyle_0;
    public GUIStyle gstyle_1;
    public GUIStyle gstyle_2;
    public GUIStyle gstyle_3;
    public GUIStyle gstyle_4;
    public GUIStyle gstyle_5;
    public GUIStyle gstyle_help;
    public string[] help_text;
    /// <summary>
    /// Weapon ids looked up in PlayerPrefs under "weapon_" plus the id. LateStart restores each one
    /// whose stored clip count is nonzero.
    /// </summary>
    public int[] weapon;
    public gui_label label_money;
    public gui_label label_health;
    public gui_label label_armor;
    public gui_label label_weapon_name;
    public gui_label label_bullets;
    public gui_label label_weapon_image;
    public gui_label label_stars;
    public gui_label label_cross;
    public gui_label label_price;
    public gui_label label_death;
    /// <summary>
    /// Full-screen cover that Update fades from alpha 1 to 0 after limitTimer seconds and then
    /// disables.
    /// </summary>
    public gui_label black_patch;
    public Button but_aim;
    public Button but_parachute;
    /// <summary>
    /// AddBand rebuilds its objects and price lists in the same order as band, and Update relies on
    /// that order when it writes price[i] for band[i].
    /// </summary>
    public gui_inventory inv_band;
    public Transform player;
    /// <summary>
    /// Entries drawn down the right edge by OnGUI; HelpFalse removes the oldest one.
    /// </summary>
    public List<ClassHelp> help;
    /// <summary>
    /// Followers, capped at five by AddBand. Update drops members that have died.
    /// </summary>
    public List<Transform> band;
    /// <summary>
    /// Current cash. Every MoneyAdd mirrors it into PlayerPrefs under "money2".
    /// </summary>
    public int money;
    public int boom;
    /// <summary>
    /// Price charged by the buyHeal action, both for the heal and for the wanted-level clear.
    /// </summary>
    public int CostZone;
    /// <summary>
    /// Switches the buyHeal action from healing to clearing the wanted level.
    /// </summary>
    public bool CorruptCop;
    /// <summary>
    /// Seconds the black_patch fade lasts once it has started.
    /// </summary>
    public float TimeSpeed;
    /// <summary>
    /// Delay in seconds, counted by timerPlus, before the black_patch fade begins.
    /// </summary>
    public float limitTimer;
    /// <summary>
    /// Auto-aim target. Aim chooses it, Update turns the camera toward it and OnGUI gives it a
    /// health bar. It is cleared when it leaves the aim cone or dies.
    /// </summary>
    public Transform enemy;
    /// <summary>
    /// _camera is the pivot whose yaw auto-aim turns and that movement uses as its frame.
    /// camera_children is the child that Aim measures angles from. camera_transform is the Main
    /// Camera below it, from which shot rays are cast.
    /// </summary>
    private Transform _camera;
    private Transform camera_children;
    private Transform camera_transform;
    private sc_game game_sc;
    private sc_camera script_cam;
    public sc_man man_script;
    private sc_weapon weapon_script;
    private Animator animator;
    /// <summary>
    /// Set by any fire or aim input and held for three seconds by fire_timer. While it is set, the
    /// weapon turns with the camera and Aim searches for targets.
    /// </summary>
    private bool fire;
    private bool hit;
    private bool help_active;
    /// <summary>
    /// Touch aim toggle, flipped by the on-screen aim button. It takes the place of the right mouse
    /// button in the touch branches.
    /// </summary>
    private bool aim;
    private float help_timer;
    private float fire_timer;
    private float add_money_timer;
    private int cross_width;
    private int cross_height;
    private int grenade;
    /// <summary>
    /// Last amount passed to MoneyAdd. It is shown as a coloured plus or minus popup for three
    /// seconds, then reset to 0.
    /// </summary>
    private int add_money;
    private Vector2 hit_point_turret;
    private float target_distance;
    /// <summary>
    /// Index into the seated vehicle's camera_type array, advanced by NextCameraVehicle.
    /// </summary>
    private int camera_int;
    private string help_box_text;
    private string text_0;
    public string price;
    private Vector2 move_direction;
    /// <summary>
    /// timer drives the lerp of the fade, while timerPlus counts the delay before the fade starts.
    /// </summary>
    private float timer;
    private float timerPlus;
    /// <summary>
    /// Becomes true once the fade has finished, which stops any further fade updates.
    /// </summary>
    private bool level_started;
    /// <summary>
    /// Last movement direction relative to the camera, with x to the right and z forward.
    /// JumpDirection reads it to turn the player before a jump.
    /// </summary>
    private Vector3 temp_direction;
    public TrafficSystemNode boatNodeKeyP;
    public Transform boatNode;
    /// <summary>
    /// Vehicle object that was last sent a SpreadShiftBool or SpreadVBool message.
    /// </summary>
    public GameObject carPlayer;
    /// <summary>
    /// Yaw of the player's velocity, yaw of his facing, and their difference passed through
    /// Functions.AngleSingle180. All three are refreshed each frame while he is alive.
    /// </summary>
    public Vector3 temp_vel_angle;
    public Vector3 temp_tr_angle;
    public float temp_diff_angle;
    
    /// <summary>
    /// Field defaults. Unity's serialized Inspector values are applied after construction, and
    /// money is replaced again from PlayerPrefs in Start.
    /// </summary>
    public sc_player() : base()
    {
        this.help = new List<ClassHelp>() ;
        this.band = new List<Transform>() ;
        this.money = 100;
        this.boom = 100;
        this.limitTimer = 1f;
        this.cross_width = 15;
        this.cross_height = 4;
    }
    
    /// <summary>
    /// Resolves every collaborator by scene name and by component. Objects named MobileInput and
    /// Camera, and the children camera_child and Main Camera, must exist, or the chained .transform
    /// and FindChild calls throw.
    /// </summary>
    public virtual void Start()
    {
        // Because this forces true, the keyboard branches in Update and OnGUI only run if
        // something later sets mobile to false.
        this.mobile = true;
        this.timerPlus = 0;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with no money
        // despite the constructor's 100.
        this.money = PlayerPrefs.GetInt("money2");
        this.mobile_input = GameObject.Find("MobileInput").transform;
        this.input_man_sc = this.mobile_input.gameObject.GetComponent<InputManager>();
        this.script_weapinfo = this.GetComponent<sc_weapon_info>();
        this.game_sc = this.GetComponent<sc_game>();
        this.man_script = this.player.GetComponent<sc_man>();
        this.weapon_script = this.player.GetComponent<sc_weapon>();
        this._camera = GameObject.Find("Camera").transform;
        this.camera_children = this._camera.FindChild("camera_child");
        this.camera_transform = this.camera_children.FindChild("Main Camera");
        this.script_cam = this._camera.GetComponent<sc_camera>();
        this.animator = this.player.GetComponent<Animator>();
        // Marks the player's sc_man, so AllGoOutVehicle leaves him seated when the other
        // passengers are ordered out.
        this.player.GetComponent<sc_man>().player = true;
        this.script_cam.target = this.player;
        // LateStart is scheduled rather than called directly, so it runs 0.01 s of game time
        // later, after this Start has returned.
        this.Invoke("LateStart", 1.0f / 100f);
        this.text_0 = "Р’РљР›/Р’Р«РљР› РїРѕРґСЃРєР°Р·РєСѓ-------------I "
            + "РџР•РЁРљРћРњ                           "
            + "Р‘РµРі------------------------------------LShift "
            + "РџСЂС‹Р¶РѕРє----------------------------------Space "
            + "РЈРґР°СЂС‹ СЂСѓРєР°РјРё-------------------Р›РљРњ,РџРљРњ "
            + "РЈРґР°СЂС‹ РЅРѕРіР°РјРё-------------РљРѕР»РµСЃРёРєРѕ РјС‹С€Рё "
            + "Р’С‹Р±РѕСЂ РѕСЂСѓР¶РёСЏ-------------РљРѕР»РµСЃРёРєРѕ РјС‹С€Рё "
            + "РћРіРѕРЅСЊ----------------------------Р›РљРњ "
            + "РџСЂРёР±Р»РёР·РёС‚СЊ/РџСЂРёС†РµР»----------------РџРљРњ "
            + "РџРµСЂРµР·Р°СЂСЏРґРёС‚СЊ-----------------------R "
            + "РњРђРЁР\u0098РќРђ                               "
            + "РЎРµСЃС‚СЊ/Р’С‹Р№С‚Рё РёР· РјР°С€РёРЅС‹-------------Р• "
            + "РљР°РјРµСЂР° РЅР°Р·Р°Рґ---------------------LShift "
            + "РЎРјРµРЅР° РєР°РјРµСЂС‹--------------------------V "
            + "Р’РљР›/Р’Р«РљР› РґРІРёРіР°С‚РµР»СЊ----------------------P "
            + "Р’РљР›/Р’Р«РљР› СЃРІРµС‚-------------------------------L "
            + "Р’РљР›/Р’Р«РљР› РјРёРіР°Р»РєСѓ------------------------H "
            + "РџСЂРёРєР°Р·Р°С‚СЊ РІРѕРґРёС‚РµР»СЋ РіРЅР°С‚СЊ/РџСЂРёРєР°Р·Р°С‚СЊ РІРѕРґРёС‚РµР»СЋ РµС…Р°С‚СЊ РјРµРґР»РµРЅРЅРѕ-----------Рљ ";
        // Starts the Aim loop after five seconds; from then on Aim reschedules itself every 0.1 s.
        this.Invoke("Aim", 5f);
        // With a null member this only rebuilds the band inventory display, which hides it while
        // band is empty.
        this.AddBand(null, true);
    }
    
    /// <summary>
    /// Rebuilds the saved loadout. Weapon 0 is given first so that it takes slot 0, which the
    /// wrap-around weapon cycling in Update and the GetWeapon fallback both land on.
    /// </summary>
    public virtual void LateStart()
    {
        this.weapon_script.WeaponGive(0, false, 0, 0);
        for (int i = 0; i < this.weapon.Length; i++)
        {
            // A stored value of 0, or a missing key, counts as not owned, so a weapon saved with
            // zero clips is not restored.
            if (PlayerPrefs.GetInt("weapon_" + this.weapon[i]) != 0) 
            {
                this.weapon_script.WeaponGive(this.weapon[i], false, 0, 0);
                this.weapon_script.weapon[this.weapon_script.weapon.Count - 1].clips = PlayerPrefs.GetInt("weapon_" + this.weapon[i]);
            }
    
        }
        // armor2 holds the armor amount to restore and parachute2 holds 1 when a parachute is
        // owned. A value of 0 or a missing key restores nothing.
        if (PlayerPrefs.GetInt("armor2") > 0)
        {
            this.man_script.GiveArmor(PlayerPrefs.GetInt("armor2"));
        }
    
        if (PlayerPrefs.GetInt("parachute2") == 1)
        {
            this.man_script.GiveParachute();
        }
    
        // Whatever was restored, the player starts on slot 0.
        this.weapon_script.WeaponSelect(0);
    }
    
    /// <summary>
    /// Runs the whole per-frame control loop and always returns false. The early returns in the
    /// shop purchase end this frame's work there, skipping movement, firing and the band refresh.
    /// </summary>
    public virtual bool Update()
    {
        // buyHeal does one of two things. Outside a corrupt-cop zone it refills health when not
        // full. Inside one it clears the wanted level and makes every man targeting the player
        // forget him. Either way CostZone is charged, and only when money covers it.
        if (this.input_man_sc.buyHeal == true && this.money >= this.CostZone) 
        {
            // With full health outside a zone, the else branch is reached but its CorruptCop test
            // fails, so nothing happens and nothing is charged.
            if (this.man_script.health < this.man_script.max_health && this.CorruptCop == false) 
            {
                this.man_script.health = this.man_script.max_health;
                this.MoneyAdd(-this.CostZone);
            }
            else
            {
                if (this.man_script.wanted_score > 0 && this.CorruptCop == true) 
                {
                    this.man_script.danger = false;
                    this.man_script.wanted_score = 0;
                    for (int i = 0; i < this.game_sc.man.Count; i++)
                    {
                        if (this.game_sc.man[i].GetComponent<sc_man>().enemy == this.player) 
                        {
                            this.game_sc.man[i].GetComponent<sc_man>().enemy = null;
                        }
            
                    }
    
                    this.MoneyAdd(-this.CostZone);
                }
    
            }
    
        }
    
        // First stage of the fade: wait limitTimer seconds, 1 by default, before touching
        // black_patch.
        if (this.timerPlus <= this.limitTimer) 
        {
            this.timerPlus += Time.deltaTime;
        }
        else
        {
            if (this.level_started == false) 
            {
                if (this.black_patch.alpha != 0) 
                {
                    this.timer += Time.deltaTime;
                    // Lerp clamps its factor to 0..1, so alpha reaches exactly 0 once timer passes
                    // TimeSpeed. With TimeSpeed 2, a timer of 1 gives alpha 0.5. The next frame
                    // sees alpha 0 and ends the fade.
                    this.black_patch.alpha = Mathf.Lerp(1.0f, 0, (1 / this.TimeSpeed) * timer);
                }
                else
                {
                    this.black_patch.enabled = false;
                    this.level_started = true;
                }
    
            }
    
        }
    
        // Zeroing the bonus after paying it makes each bonus count only once.
        if (this.input_man_sc.money_bonus > 0) 
        {
            this.MoneyAdd(this.input_man_sc.money_bonus);
            this.input_man_sc.money_bonus = 0;
        }
    
        this.label_money.text = this.money.ToString();
        // Shown as a percentage of max_health, with max_health divided by 100 first: health 150 of
        // a max of 300 gives 150 / 3 = 50.
        this.label_health.text = (this.man_script.health / (this.man_script.max_health / 100)).ToString();
        if (this.man_script.armor > 0) 
        {
            // Armor uses the same percentage formula but is only updated while armor is above
            // zero; below that, the label is hidden further down.
            this.label_armor.text = (this.man_script.armor / (this.man_script.max_armor / 100)).ToString();
        }
    
        // Each label is toggled only when its state differs from what it should be, so enabled is
        // not reassigned every frame.
        if (this.man_script.armor > 0 && !this.label_armor.enabled) 
        {
            this.label_armor.enabled = true;
        }
    
        if (this.man_script.armor <= 0 && this.label_armor.enabled) 
        {
            this.label_armor.enabled = false;
        }
    
        if (this.man_script.health > 0 && !this.label_health.enabled) 
        {
            this.label_health.enabled = true;
        }
    
        if (this.man_script.health <= 0 && this.label_health.enabled) 
        {
            this.label_health.enabled = false;
        }
    
        // The plain crosshair label shows on foot, with at least one weapon, when the weapon has
        // no scope image (cross 0) or the player is not aiming. On PC, aiming means holding the
        // right mouse button; on touch it means the aim toggle. In the remaining cases OnGUI draws
        // the full-screen scope instead.
        if (this.man_script.doing != "sit_vehicle" && this.weapon_script.weapon.Count > 0 && (this.weapon_script.weapon[this.weapon_script.weapon_index].cross == 0 || (this.mobile == false && Input.GetKey(KeyCode.Mouse1) == false) || (this.mobile == true && this.aim == false))) 
        {
            if (!this.label_cross.enabled) 
            {
                this.label_cross.enabled = true;
            }
    
        }
        else
        {
            if (this.label_cross.enabled) 
            {
                this.label_cross.enabled = false;
            }
    
        }
    
        if (this.weapon_script.weapon.Count > 0) 
        {
            // Slot 0 gets no ammo counter. Other slots show bullets and clips, for example "12 /
            // 3".
            if (this.weapon_script.weapon_index > 0) 
            {
                this.label_bullets.text = this.weapon_script.weapon[this.weapon_script.weapon_index].bullets + " / " + this.weapon_script.weapon[this.weapon_script.weapon_index].clips;
            }
            else
            {
                this.label_bullets.text = string.Empty;
            }
    
            this.label_weapon_name.text = this.weapon_script.weapon[this.weapon_script.weapon_index]._name;
            this.label_weapon_image.texture = this.weapon_script.weapon[this.weapon_script.weapon_index].image;
        }
    
        if (this.man_script.danger == true) 
        {
            if (!this.label_stars.enabled) 
            {
                this.label_stars.enabled = true;
            }
    
            // Picks the star image by rounding wanted_score / 100 up, so a score of 300 reads
            // tex_wanted_stars[3].
            this.label_stars.texture = this.tex_wanted_stars[((int)Mathf.Ceil((this.man_script.wanted_score / 100)))];
        }
        else
        {
            if (this.label_stars.enabled) 
            {
                this.label_stars.enabled = false;
            }
    
        }
    
        // Passing 500 switches on the first helicopter flag in sc_game; nothing in this class
        // switches it back off.
        if (this.man_script.wanted_score > 500) this.game_sc.helecopter_active[0] = true;
    
        // Locals for both the on-foot and the vehicle branches below, declared once up front.
        RaycastHit look_hit;
        int weapon_slot;
        RaycastHit aim_hit;
        Vector3 aim_point;
        RaycastHit touch_hit;
        Vector3 touch_point;
        Quaternion look_children;
        float max_angle;
        Vector3 camera_angles;
        Vector3 angle_diff;
        sc_vehicle vehicle_sc;
        Vector2 car_input;
        Vector3 vehicle_position;
        Vector3 vehicle_angles;
        // The main branch runs only while the man component is enabled and alive. Otherwise only
        // the death fade in the final else runs.
        if (this.man_script.enabled && this.man_script.death == false) 
        {
            this.input_man_sc.money.text = this.money + " $";
            // Popup for the last money change: green with a plus sign for gains, red for losses.
            // It stays three seconds, counted from the first change. A newer MoneyAdd replaces the
            // amount but does not restart the count.
            if (this.add_money != 0) 
            {
                this.add_money_timer += Time.deltaTime;
                if (this.add_money > 0) 
                {
                    this.input_man_sc.money_add.gui_style.normal.textColor = Color.green;
                    this.input_man_sc.money_add.text = "+" + this.add_money + " $";
                }
                else
                {
                    if (this.add_money < 0) 
                    {
                        this.input_man_sc.money_add.gui_style.normal.textColor = Color.red;
                        this.input_man_sc.money_add.text = this.add_money + " $";
                    }
    
                }
    
                if (!this.input_man_sc.money_add.enabled) 
                {
                    this.input_man_sc.money_add.enabled = true;
                }
    
                if (this.add_money_timer > 3) 
                {
                    this.add_money_timer = 0;
                    this.add_money = 0;
                    this.input_man_sc.money_add.enabled = false;
                }
    
            }
    
            // Right Control adds 2000 through MoneyAdd, so the amount is saved and shown like any
            // other income.
            if (Input.GetKeyDown(KeyCode.RightControl) == true) 
            {
                this.MoneyAdd(2000);
            }
    
            this.temp_vel_angle = Quaternion.LookRotation(this.player.GetComponent<Rigidbody>().velocity.normalized).eulerAngles;
            this.temp_tr_angle = Quaternion.LookRotation(this.player.TransformDirection(Vector3.forward)).eulerAngles;
            this.temp_diff_angle = Functions.AngleSingle180(this.temp_vel_angle.y - this.temp_tr_angle.y);
            // On-foot handling: everything up to the matching else runs only while the player is
            // not seated in a vehicle.
            if (this.man_script.doing != "sit_vehicle") 
            {
                // The parachute button is offered only while falling with a parachute equipped.
                // Pressing it opens the parachute and hides the button straight away.
                if (this.man_script.parachute != null) 
                {
                    if (this.man_script.doing == "fall" && !this.but_parachute.enabled) 
                    {
                        this.but_parachute.enabled = true;
                    }
                    else
                    {
                        if (this.man_script.doing != "fall" && this.but_parachute.enabled) 
                        {
                            this.but_parachute.enabled = false;
                        }
    
                    }
    
                    if (this.but_parachute.IsDownPressed() == true) 
                    {
                        this.man_script.OpenParachute();
                        this.but_parachute.enabled = false;
                    }
    
                }
    
                look_hit = default(RaycastHit);
                // A 6-unit ray from the main camera detects the shop item the player is looking
                // at. Hitting nothing, or anything without sc_buy_object, hides the price label
                // and the shop panel.
                if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.TransformDirection(Vector3.forward), out look_hit, 6)) 
                {
                    if (look_hit.transform.GetComponent<sc_buy_object>() != null) 
                    {
                        if (!this.input_man_sc.weapon_shop.gameObject.active) 
                        {
                            this.input_man_sc.weapon_shop.gameObject.SetActive(true);
                        }
    
                        if (!this.label_price.enabled) 
                        {
                            this.label_price.enabled = true;
                        }
    
                        // The price label reads "(name) price $".
                        this.label_price.text = "(" + look_hit.transform.GetComponent<sc_buy_object>()._name + ") " + look_hit.transform.GetComponent<sc_buy_object>().price + " $";
                        if (Input.GetKeyDown(KeyCode.B) || this.input_man_sc.weapon_buy == true) 
                        {
                            // The whole purchase needs enough money for the listed price. Money is
                            // only taken at the end, after the item has been granted.
                            if (this.money >= look_hit.transform.GetComponent<sc_buy_object>().price) 
                            {
                                if (look_hit.transform.GetComponent<sc_buy_object>().armor == true) 
                                {
                                    // Armor at 1000 or more blocks buying armor. The return ends
                                    // this frame's Update before any money is taken.
                                    if (this.man_script.armor >= 1000) 
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        this.man_script.GiveArmor(1000);
                                    }
    
                                }
    
                                if (look_hit.transform.GetComponent<sc_buy_object>().health == true) 
                                {
                                    this.man_script.AddHP(1000);
                                }
    
                                // The parachute flag splits the purchase. A parachute is refused
                                // if one is already held. Every other item, armor and health ones
                                // included, is given as the weapon numbered num.
                                if (look_hit.transform.GetComponent<sc_buy_object>().parachute == true) 
                                {
                                    if (this.man_script.parachute != null) 
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        this.man_script.GiveParachute();
                                    }
    
                                }
                                else
                                {
                                    this.weapon_script.WeaponGive(look_hit.transform.GetComponent<sc_buy_object>().num, false, 0, 0);
                                    // A price of 0 marks a pickup: its object is removed from the
                                    // scene after the weapon is given.
                                    if (look_hit.transform.GetComponent<sc_buy_object>().price == 0) 
                                    {
                                        Destroy(look_hit.transform.gameObject);
                                    }
    
                                    // The weapon's slot is looked up by its index so that its clip
                                    // count can be saved under "weapon_" plus num, the key
                                    // LateStart reads. If the lookup misses, GetWeapon gives slot
                                    // 0.
                                    weapon_slot = this.GetWeapon(look_hit.transform.GetComponent<sc_buy_object>().num);
                                    PlayerPrefs.SetInt("weapon_" + look_hit.transform.GetComponent<sc_buy_object>().num, this.weapon_script.weapon[weapon_slot].clips);
                                    Debug.Log("saved weapon " + look_hit.transform.GetComponent<sc_buy_object>().num) ;
                                    this.weapon_script.WeaponSelect(weapon_slot);
                                }
    
                                this.MoneyAdd(-look_hit.transform.GetComponent<sc_buy_object>().price);
                            }
    
                        }
    
                    }
                    else
                    {
                        if (this.label_price.enabled) 
                        {
                            this.label_price.enabled = false;
                        }
    
                        if (this.input_man_sc.weapon_shop.gameObject.active) 
                        {
                            this.input_man_sc.weapon_shop.gameObject.SetActive(false);
                        }
    
                    }
    
                }
                else
                {
                    if (this.label_price.enabled) 
                    {
                        this.label_price.enabled = false;
                    }
    
                    if (this.input_man_sc.weapon_shop.gameObject.active) 
                    {
                        this.input_man_sc.weapon_shop.gameObject.SetActive(false);
                    }
    
                }
    
                // fire lingers for three seconds after the last fire or aim input, keeping the
                // weapon turned with the camera. Walking to a vehicle ends it at once, and a
                // running melee fight is closed as well.
                if (this.fire == true) 
                {
                    this.fire_timer += Time.deltaTime;
                    this.weapon_script.RotateTo(this.script_cam.rotate_y, this._camera.eulerAngles.y);
                    if (this.fire_timer > 3 || this.man_script.doing == "go_to_vehicle") 
                    {
                        this.fire_timer = 0;
                        this.fire = false;
                        this.weapon_script.EndFire();
                        if (this.man_script.doing == "fight") 
                        {
                            this.man_script.FightFalse();
                        }
    
                    }
    
                }
    
                if (this.mobile == false) 
                {
                    // Ranged weapons, meaning any slot but 0, need camera 1 or 2. Holding the
                    // right mouse button selects camera 2, and releasing it returns to 1.
                    if (this.weapon_script.weapon_index != 0) 
                    {
                        if (this.script_cam.index != 1 && this.script_cam.index != 2) 
                        {
                            this.script_cam.NextCamera(true, 1);
                        }
    
                        // Holding the right mouse button counts as firing for the linger timer,
                        // which keeps Aim searching. The later right-button check leaves the
                        // camera on 2 for this frame.
                        if (Input.GetKey(KeyCode.Mouse1)) 
                        {
                            this.script_cam.NextCamera(true, 1);
                            this.fire = true;
                            this.fire_timer = 0;
                        }
    
                        if (Input.GetKey(KeyCode.Mouse0)) 
                        {
                            this.fire = true;
                            this.fire_timer = 0;
                            aim_hit = default(RaycastHit);
                            aim_point = default(Vector3);
                            // Shots aim at whatever a 5000-unit ray from the main camera hits.
                            // With no hit, the target is a point 500 units straight ahead.
                            if (Physics.Raycast(this.camera_transform.position, this.camera_transform.TransformDirection(Vector3.forward), out aim_hit, 5000)) 
                            {
                                aim_point = aim_hit.point;
                            }
                            else
                            {
                                aim_point = this.camera_transform.TransformPoint(new Vector3(0, 0, 500));
                            }
    
                            this.weapon_script.target_pos = aim_point;
                            this.weapon_script.fire = true;
                            // An empty weapon, with both clips and bullets at 0, is swapped for
                            // the next slot, wrapping to slot 0 past the end.
                            if (this.weapon_script.weapon[this.weapon_script.weapon_index].clips == 0 && this.weapon_script.weapon[this.weapon_script.weapon_index].bullets == 0) 
                            {
                                this.weapon_script.weapon_index = this.weapon_script.weapon_index + 1;
                                if (this.weapon_script.weapon_index >= this.weapon_script.weapon.Count) 
                                {
                                    this.weapon_script.weapon_index = 0;
                                }
    
                                this.weapon_script.WeaponSelect(this.weapon_script.weapon_index);
                            }
    
                        }
    
                        if (Input.GetKey(KeyCode.Mouse1) == true) 
                        {
                            this.script_cam.NextCamera(true, 2);
                        }
                        else
                        {
                            if (Input.GetKeyUp(KeyCode.Mouse1) == true) 
                            {
                                this.script_cam.NextCamera(true, 1);
                            }
    
                        }
    
                    }
                    else
                    {
                        // Slot 0 fights in melee using camera 0. Each left click throws one of
                        // three random moves, since Random.Range(1, 4) with ints returns 1, 2 or
                        // 3.
                        this.script_cam.NextCamera(true, 0);
                        if (Input.GetKeyDown(KeyCode.Mouse0)) 
                        {
                            this.fire = true;
                            this.man_script.Fight(UnityEngine.Random.Range(1, 4), this._camera.eulerAngles.y);
                        }
    
                    }
    
                    // Each axis direction is tested on its own, so a diagonal calls Run twice in
                    // the frame with the same vector; up with right gives (1, 0, 1) both times.
                    // All directions are relative to the camera's yaw.
                    if (Input.GetAxis("Vertical") > 0) 
                    {
                        this.temp_direction = Vector3.forward;
                        if (Input.GetAxis("Horizontal") > 0) 
                        {
                            this.temp_direction = new Vector3(1, 0, 1);
                        }
                        else
                        {
                            if (Input.GetAxis("Horizontal") < 0) 
                            {
                                this.temp_direction = new Vector3(-1, 0, 1);
                            }
    
                        }
    
                        this.man_script.Run(this.temp_direction, this._camera.eulerAngles.y, false);
                    }
    
                    if (Input.GetAxis("Vertical") < 0) 
                    {
                        this.temp_direction = Vector3.back;
                        if (Input.GetAxis("Horizontal") > 0) 
                        {
                            this.temp_direction = new Vector3(1, 0, -1);
                        }
                        else
                        {
                            if (Input.GetAxis("Horizontal") < 0) 
                            {
                                this.temp_direction = new Vector3(-1, 0, -1);
                            }
    
                        }
    
                        this.man_script.Run(this.temp_direction, this._camera.eulerAngles.y, false);
                    }
    
                    if (Input.GetAxis("Horizontal") > 0) 
                    {
                        this.temp_direction = Vector3.right;
                        if (Input.GetAxis("Vertical") > 0) 
                        {
                            this.temp_direction = new Vector3(1, 0, 1);
                        }
                        else
                        {
                            if (Input.GetAxis("Vertical") < 0) 
                            {
                                this.temp_direction = new Vector3(1, 0, -1);
                            }
    
                        }
    
                        this.man_script.Run(this.temp_direction, this._camera.eulerAngles.y, false);
                    }
    
                    if (Input.GetAxis("Horizontal") < 0) 
                    {
                        this.temp_direction = Vector3.left;
                        if (Input.GetAxis("Vertical") > 0) 
                        {
                            this.temp_direction = new Vector3(-1, 0, 1);
                        }
                        else
                        {
                            if (Input.GetAxis("Vertical") < 0) 
                            {
                                this.temp_direction = new Vector3(-1, 0, -1);
                            }
    
                        }
    
                        this.man_script.Run(this.temp_direction, this._camera.eulerAngles.y, false);
                    }
    
                    // Left Shift sets running while it is held and clears it on release.
                    if (Input.GetKey(KeyCode.LeftShift)) 
                    {
                        this.man_script.runing = true;
                    }
    
                    if (Input.GetKeyUp(KeyCode.LeftShift)) 
                    {
                        this.man_script.runing = false;
                    }
    
                    // E looks for a vehicle to enter, unless the player is already walking to one
                    // or getting out of one.
                    if (Input.GetKeyUp(KeyCode.E)) 
                    {
                        if (this.man_script.doing != "go_to_vehicle" && this.man_script.doing != "go_out_vehicle") 
                        {
                            this.man_script.FindVehicle(true);
                        }
    
                    }
    
                    if (Input.GetKeyUp(KeyCode.R)) 
                    {
                        this.weapon_script.Reload();
                    }
    
                    if (Input.GetKeyUp(KeyCode.Space)) 
                    {
                        this.JumpDirection();
                    }
    
                    // T drops the player into ragdoll.
                    if (Input.GetKeyUp(KeyCode.T)) 
                    {
                        this.man_script.RagDoll();
                    }
    
                    if (Input.GetKeyUp(KeyCode.V)) 
                    {
                        this.script_cam.NextCamera(false, 1);
                    }
    
                    // Left Control toggles speed_max between 1 and 2; any value other than 1
                    // becomes 1.
                    if (Input.GetKeyUp(KeyCode.LeftControl)) 
                    {
                        if (this.man_script.speed_max != 1) 
                        {
                            this.man_script.speed_max = 1;
                        }
                        else
                        {
                            this.man_script.speed_max = 2;
                        }
    
                    }
    
                    // J applies 200 damage to the player with no source.
                    if (Input.GetKeyUp(KeyCode.J)) 
                    {
                        this.man_script.Damage(200, 0, Vector3.zero, Vector3.zero, null);
                    }
    
                    // Scrolling cycles weapons with wrap-around in both directions, but not while
                    // C or G is held or a reload is running.
                    if (Input.GetKey(KeyCode.C) == false && Input.GetKey(KeyCode.G) == false) 
                    {
                        if (Input.GetAxis("Mouse ScrollWheel") > 0 && this.weapon_script.reload == false) 
                        {
                            this.weapon_script.weapon_index = this.weapon_script.weapon_index + 1;
                            if (this.weapon_script.weapon_index >= this.weapon_script.weapon.Count) 
                            {
                                this.weapon_script.weapon_index = 0;
                            }
    
                            this.weapon_script.WeaponSelect(this.weapon_script.weapon_index);
                        }
    
                        if (Input.GetAxis("Mouse ScrollWheel") < 0 && this.weapon_script.reload == false) 
                        {
                            this.weapon_script.weapon_index = this.weapon_script.weapon_index - 1;
                            if (this.weapon_script.weapon_index < 0) 
                            {
                                this.weapon_script.weapon_index = this.weapon_script.weapon.Count - 1;
                            }
    
                            this.weapon_script.WeaponSelect(this.weapon_script.weapon_index);
                        }
    
                    }
    
                }
                else
                {
                    // Touch controls: the on-foot panel is shown, and the car panel and its two
                    // camera buttons are hidden.
                    if (!this.input_man_sc.man_control.gameObject.active) 
                    {
                        this.input_man_sc.man_control.gameObject.SetActive(true);
                    }
    
                    if (this.input_man_sc.car_control.gameObject.active) 
                    {
                        this.input_man_sc.car_control.gameObject.SetActive(false);
                        this.input_man_sc.backCameraButton.gameObject.SetActive(false);
                        this.input_man_sc.backCameraButton2.gameObject.SetActive(false);
                    }
    
                    // Ranged weapons show the crosshair and the aim button. Slot 0 hides both and
                    // uses the melee camera.
                    if (this.weapon_script.weapon_index != 0) 
                    {
                        this.label_cross.gameObject.SetActive(true);
                        this.but_aim.gameObject.SetActive(true);
                        if (this.script_cam.index != 1 && this.script_cam.index != 2) 
                        {
                            this.script_cam.NextCamera(true, 1);
                        }
    
                        // Each frame that input_man_sc.aim reads true flips the aim toggle. While
                        // aiming, fire is kept set and camera 2 is used.
                        if (this.input_man_sc.aim == true) 
                        {
                            this.aim = !this.aim;
                        }
    
                        if (this.aim == true) 
                        {
                            this.fire = true;
                            this.fire_timer = 0;
                            this.script_cam.NextCamera(true, 2);
                        }
                        else
                        {
                            this.script_cam.NextCamera(true, 1);
                        }
    
                        if (this.input_man_sc.fire == true) 
                        {
                            this.fire = true;
                            this.fire_timer = 0;
                            touch_hit = default(RaycastHit);
                            touch_point = default(Vector3);
                            // Uses the same shot targeting and the same empty-weapon swap as the
                            // mouse path.
                            if (Physics.Raycast(this.camera_transform.position, this.camera_transform.TransformDirection(Vector3.forward), out touch_hit, 5000)) 
                            {
                                touch_point = touch_hit.point;
                            }
                            else
                            {
                                touch_point = this.camera_transform.TransformPoint(new Vector3(0, 0, 500));
                            }
    
                            this.weapon_script.target_pos = touch_point;
                            this.weapon_script.fire = true;
                            if (this.weapon_script.weapon[this.weapon_script.weapon_index].clips == 0 && this.weapon_script.weapon[this.weapon_script.weapon_index].bullets == 0) 
                            {
                                this.weapon_script.weapon_index = this.weapon_script.weapon_index + 1;
                                if (this.weapon_script.weapon_index >= this.weapon_script.weapon.Count) 
                                {
                                    this.weapon_script.weapon_index = 0;
                                }
    
                                this.weapon_script.WeaponSelect(this.weapon_script.weapon_index);
                            }
    
                        }
    
                    }
                    else
                    {
                        this.label_cross.gameObject.SetActive(false);
                        this.but_aim.gameObject.SetActive(false);
                        this.script_cam.NextCamera(true, 0);
                        if (this.input_man_sc.fire_down == true) 
                        {
                            this.man_script.Fight(UnityEngine.Random.Range(1, 4), this._camera.eulerAngles.y);
                        }
    
                    }
    
                    // The joystick's y is negated into z: a stick at (0.3, -0.8) gives the
                    // direction (0.3, 0, 0.8).
                    this.temp_direction = new Vector3(this.input_man_sc.movement.x, 0, -this.input_man_sc.movement.y);
                    // While the player is walking to a vehicle and can_doing is still below 3, a
                    // stick pushed past half way calls Move on the man.
                    if (this.man_script.doing == "go_to_vehicle" && this.man_script.can_doing < 3) 
                    {
                        if (this.temp_direction.magnitude > 0.5) 
                        {
                            this.man_script.Move();
                        }
    
                    }
    
                    if (this.temp_direction.magnitude > 0) 
                    {
                        this.man_script.Run(this.temp_direction, this._camera.eulerAngles.y, false);
                    }
    
                    // Next wins over previous when both are set in the same frame, and neither
                    // works during a reload.
                    if (this.input_man_sc.weapon_next == true) 
                    {
                        if (this.weapon_script.reload == false) 
                        {
                            this.weapon_script.weapon_index = this.weapon_script.weapon_index + 1;
                            if (this.weapon_script.weapon_index >= this.weapon_script.weapon.Count) 
                            {
                                this.weapon_script.weapon_index = 0;
                            }
    
                            this.weapon_script.WeaponSelect(this.weapon_script.weapon_index);
                        }
    
                    }
                    else
                    {
                        if (this.input_man_sc.weapon_previous == true) 
                        {
                            if (this.weapon_script.reload == false) 
                            {
                                this.weapon_script.weapon_index = this.weapon_script.weapon_index - 1;
                                if (this.weapon_script.weapon_index < 0) 
                                {
                                    this.weapon_script.weapon_index = this.weapon_script.weapon.Count - 1;
                                }
    
                                this.weapon_script.WeaponSelect(this.weapon_script.weapon_index);
                            }
    
                        }
    
                    }
    
                    if (this.input_man_sc.jump == true) 
                    {
                        this.JumpDirection();
                    }
    
                    if (this.input_man_sc.sit_car == true) 
                    {
                        if (this.man_script.doing != "go_to_vehicle" && this.man_script.doing != "go_out_vehicle") 
                        {
                            this.man_script.FindVehicle(true);
                        }
    
                    }
    
                    // The run button also calls Run straight forward relative to the camera, on
                    // top of any stick input.
                    if (this.input_man_sc.run == true) 
                    {
                        this.temp_direction = Vector3.forward;
                        this.man_script.Run(this.temp_direction, this._camera.eulerAngles.y, false);
                    }
    
                }
    
                // Auto-aim follow: while firing with a target, the camera yaw and the camera
                // script's pitch each move 5% of the way toward the target's bip_target every
                // frame. The lock drops once the target is more than 5 degrees off in either axis
                // (30 for slot 0) or has died.
                if (this.enemy != null && this.fire == true) 
                {
                    look_children = Quaternion.LookRotation(this.enemy.GetComponent<sc_man>().bip_target.position - this.camera_children.position);
                    max_angle = 5;
                    if (this.weapon_script.weapon_index == 0) 
                    {
                        max_angle = 30;
                    }
    
                    camera_angles = this._camera.eulerAngles;
                    camera_angles.y = Quaternion.Slerp(this._camera.rotation, look_children, 0.05f).eulerAngles.y;
                    this._camera.eulerAngles = camera_angles;
                    this.script_cam.rotate_y = (Quaternion.Slerp(Quaternion.Euler(this.script_cam.rotate_y, 0, 0), look_children, 0.05f).eulerAngles.x);
                    angle_diff = Functions.Angle180Abs(look_children.eulerAngles - this.camera_children.eulerAngles);
                    if (angle_diff.x > max_angle || angle_diff.y > max_angle || this.enemy.GetComponent<sc_man>().health <= 0) 
                    {
                        this.enemy = null;
                    }
    
                }
    
            }
            else
            {
                // Vehicle handling applies only when the player is seated and the vehicle has an
                // sc_vehicle.
                if (this.man_script.doing == "sit_vehicle" && this.man_script.vehicle != null) 
                {
                    vehicle_sc = this.man_script.vehicle.GetComponent<sc_vehicle>();
                    if (vehicle_sc != null) 
                    {
                        if (this.mobile == false) 
                        {
                            // Both camera-look cases send the same messages: SpreadShiftBool when
                            // Shift is pressed and again when it is released, and SpreadVBool when
                            // V is released.
                            if (this.script_cam.camera_type.look == 4) 
                            {
                                if (Input.GetKeyDown(KeyCode.LeftShift) == true) 
                                {
                                    this.carPlayer = this.man_script.vehicle.gameObject;
                                    this.carPlayer.SendMessage("SpreadShiftBool");
                                }
                                else
                                {
                                    if (Input.GetKeyUp(KeyCode.LeftShift) == true) 
                                    {
                                        this.carPlayer = this.man_script.vehicle.gameObject;
                                        this.carPlayer.SendMessage("SpreadShiftBool");
                                    }
                                    else
                                    {
                                        if (Input.GetKeyUp(KeyCode.V))
                                        {
                                            this.carPlayer = this.man_script.vehicle.gameObject;
                                            this.carPlayer.SendMessage("SpreadVBool");
                                        }

                                    }

                                }

                            }
                            else
                            {
                                if (Input.GetKeyDown(KeyCode.LeftShift)) 
                                {
                                    this.carPlayer = this.man_script.vehicle.gameObject;
                                    this.carPlayer.SendMessage("SpreadShiftBool");
                                }
                                else
                                {
                                    if (Input.GetKeyUp(KeyCode.LeftShift)) 
                                    {
                                        this.carPlayer = this.man_script.vehicle.gameObject;
                                        this.carPlayer.SendMessage("SpreadShiftBool");
                                    }
                                    else
                                    {
                                        if (Input.GetKeyUp(KeyCode.V)) 
                                        {
                                            this.carPlayer = this.man_script.vehicle.gameObject;
                                            this.carPlayer.SendMessage("SpreadVBool");
                                        }

                                    }

                                }

                            }

                            // Leaving first orders the other living passengers out, then the
                            // player gets out.
                            if (Input.GetKeyUp(KeyCode.E)) 
                            {
                                if (this.man_script.doing != "go_to_vehicle" && this.man_script.doing != "go_out_vehicle") 
                                {
                                    this.AllGoOutVehicle(vehicle_sc);
                                    this.man_script.GoOutVehicle();
                                }
    
                            }
    
                            // P starts the engine when it is off and stops it when it is running.
                            if (Input.GetKeyUp(KeyCode.P)) 
                            {
                                if (vehicle_sc.engine_work == false) 
                                {
                                    vehicle_sc.EngineStart();
                                }
                                else
                                {
                                    vehicle_sc.EngineStop();
                                }
    
                            }
    
                            // O rights the vehicle: it lifts it by one unit and zeroes its roll,
                            // keeping pitch and yaw.
                            if (Input.GetKeyUp(KeyCode.O)) 
                            {
                                vehicle_position = this.man_script.vehicle.position;
                                vehicle_position.y = this.man_script.vehicle.position.y + 1;
                                this.man_script.vehicle.position = vehicle_position;
                                vehicle_angles = this.man_script.vehicle.localEulerAngles;
                                vehicle_angles.z = 0;
                                this.man_script.vehicle.localEulerAngles = vehicle_angles;
                            }
    
                            // H toggles the siren object, but only when the vehicle has one.
                            if (Input.GetKeyUp(KeyCode.H) && vehicle_sc.sirena != null && !vehicle_sc.sirena.gameObject.active) 
                            {
                                vehicle_sc.sirena.gameObject.SetActive(true);
                            }
                            else
                            {
                                if (Input.GetKeyUp(KeyCode.H) && vehicle_sc.sirena != null && vehicle_sc.sirena.gameObject.active) 
                                {
                                    vehicle_sc.sirena.gameObject.SetActive(false);
                                }
    
                            }
    
                            if (Input.GetKeyUp(KeyCode.J)) 
                            {
                                this.man_script.Damage(200, 0, Vector3.zero, Vector3.zero, null);
                            }
    
                            // Control is handed over only when the engine runs and the player sits
                            // in the driver's place, place[place_drive].
                            if (vehicle_sc.engine_work == true && this.man_script.vehicle_place == vehicle_sc.place[vehicle_sc.place_drive]) 
                            {
                                vehicle_sc.throttle = Input.GetAxis("Vertical");
                                vehicle_sc.steer = Input.GetAxis("Horizontal");
                                vehicle_sc.rotate.y = this._camera.eulerAngles.y;
                                vehicle_sc.rotate.x = this._camera.GetComponent<sc_camera>().camera_children.eulerAngles.x;
                                vehicle_sc.rotate.y = this._camera.eulerAngles.y;
                                // Holding Space calls StopVehicle(100) while driving.
                                if (Input.GetKey(KeyCode.Space)) 
                                {
                                    vehicle_sc.StopVehicle(100);
                                }
    
                            }
    
                        }
                        else
                        {
                            // Touch camera buttons: the first sends SpreadVBool and the second
                            // SpreadShiftBool, the same in both camera-look cases.
                            if (this.script_cam.camera_type.look == 4) 
                            {
                                if (this.input_man_sc.backCameraButton.IsDownPressed()) 
                                {
                                    this.carPlayer = this.man_script.vehicle.gameObject;
                                    this.carPlayer.SendMessage("SpreadVBool");
                                }
                                else
                                {
                                    if (this.input_man_sc.backCameraButton2.IsDownPressed()) 
                                    {
                                        this.carPlayer = this.man_script.vehicle.gameObject;
                                        this.carPlayer.SendMessage("SpreadShiftBool");
                                    }
    
                                }
    
                            }
                            else
                            {
                                if (this.input_man_sc.backCameraButton.IsDownPressed()) 
                                {
                                    this.carPlayer = this.man_script.vehicle.gameObject;
                                    this.carPlayer.SendMessage("SpreadVBool");
                                }
                                else
                                {
                                    if (this.input_man_sc.backCameraButton2.IsDownPressed()) 
                                    {
                                        this.carPlayer = this.man_script.vehicle.gameObject;
                                        this.carPlayer.SendMessage("SpreadShiftBool");
                                    }
    
                                }
    
                            }
    
                            // While driving, the on-foot panel is hidden and the car buttons
                            // become targets of -1, 0 or 1. Forward wins over back, and left wins
                            // over right.
                            if (vehicle_sc.engine_work == true && this.man_script.vehicle_place == vehicle_sc.place[vehicle_sc.place_drive]) 
                            {
                                if (this.input_man_sc.man_control.gameObject.active) 
                                {
                                    this.input_man_sc.man_control.gameObject.SetActive(false);
                                }
    
                                car_input = default(Vector2);
                                if (this.input_man_sc.car_forward) 
                                {
                                    car_input.y = 1;
                                }
                                else
                                {
                                    if (this.input_man_sc.car_back) 
                                    {
                                        car_input.y = -1;
                                    }
                                    else
                                    {
                                        car_input.y = 0;
                                    }
    
                                }
    
                                if (this.input_man_sc.car_left) 
                                {
                                    car_input.x = -1;
                                }
                                else
                                {
                                    if (this.input_man_sc.car_right) 
                                    {
                                        car_input.x = 1;
                                    }
                                    else
                                    {
                                        car_input.x = 0;
                                    }
    
                                }
    
                                // A nonzero keyboard axis sets throttle or steer directly.
                                // Otherwise both ease toward the button target. Throttle moves at
                                // 40 × deltaTime, about 0.67 of the gap per frame at 60 fps, and
                                // closes the gap in one step at 40 fps or less because Lerp clamps
                                // its factor to 1. Steer moves at 5 × deltaTime, so at 60 fps it
                                // rises from 0 to about 0.083 in the first frame.
                                if (Input.GetAxis("Vertical") != 0) 
                                {
                                    vehicle_sc.throttle = Input.GetAxis("Vertical");
                                }
                                else
                                {
                                    vehicle_sc.throttle = Mathf.Lerp(vehicle_sc.throttle, car_input.y, 40 * Time.deltaTime);
                                }
    
                                if (Input.GetAxis("Horizontal") != 0) 
                                {
                                    vehicle_sc.steer = Input.GetAxis("Horizontal");
                                }
                                else
                                {
                                    vehicle_sc.steer = Mathf.Lerp(vehicle_sc.steer, car_input.x, 5 * Time.deltaTime);
                                }
    
                            }
    
                            // The enter/exit button leaves the vehicle the same way as E does on
                            // PC.
                            if (this.input_man_sc.sit_car == true) 
                            {
                                if (this.man_script.doing != "go_to_vehicle" && this.man_script.doing != "go_out_vehicle") 
                                {
                                    this.AllGoOutVehicle(vehicle_sc);
                                    this.man_script.GoOutVehicle();
                                }
    
                            }
    
                            // The camera button cycles to the vehicle's next camera.
                            if (this.input_man_sc.camera == true) 
                            {
                                this.NextCameraVehicle(0, false);
                            }
    
                        }
    
                    }
    
                }
    
            }
    
            // Refreshes each follower's health text and removes dead ones. A removal shifts later
            // members down by one, so the member right after it is only checked next frame.
            if (this.band.Count > 0) 
            {
                for (int i = 0; i < this.band.Count; i++) 
                {
                    this.inv_band.price[i] = this.band[i].GetComponent<sc_man>().health_100 + "%";
                    if (this.band[i].GetComponent<sc_man>().death == true) 
                    {
                        this.AddBand(this.band[i], false);
                    }
    
                }
    
            }
    
        }
        else
        {
            // After death, label_death fades in by 0.005 per frame while PlayerDeath has time
            // slowed, taking 200 frames to go from 0 to full.
            if (this.label_death.alpha < 1 && Time.timeScale != 1) 
            {
                this.label_death.alpha = this.label_death.alpha + 0.005f;
            }    
        }
    
        return false;
    }
    
    /// <summary>
    /// Hides boatNode by deactivating its object; boatNode must be assigned, or this throws.
    /// </summary>
    public virtual void TempTargetNull()
    {
        this.boatNode.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Turns the player relative to the camera's yaw before jumping, using temp_direction from the
    /// last movement input. With camera yaw 0, right gives 90, left -90, forward-right 45 and
    /// forward-left -45, while backward-right gives -45 and backward-left 45. Only signs matter, so
    /// (0.2, 0, 0.9) counts as forward-right. Straight forward or back, or no movement, keeps the
    /// current facing.
    /// </summary>
    public virtual void JumpDirection()
    {
        Vector3 angles;
        if (this.temp_direction.x > 0 && this.temp_direction.z == 0) 
        {
            angles = this.man_script.transform.eulerAngles;
            angles.y = Camera.main.transform.eulerAngles.y + 90;
            this.man_script.transform.eulerAngles = angles;
        }
        else
        {
            if (this.temp_direction.x < 0 && this.temp_direction.z == 0) 
            {
                angles = this.man_script.transform.eulerAngles;
                angles.y = Camera.main.transform.eulerAngles.y - 90;
                this.man_script.transform.eulerAngles = angles;
            }
            else
            {
                if (this.temp_direction.x > 0 && this.temp_direction.z > 0) 
                {
                    angles = this.man_script.transform.eulerAngles;
                    angles.y = Camera.main.transform.eulerAngles.y + 45;
                    this.man_script.transform.eulerAngles = angles;
                }
                else
                {
                    if (this.temp_direction.x < 0 && this.temp_direction.z > 0) 
                    {
                        angles = this.man_script.transform.eulerAngles;
                        angles.y = Camera.main.transform.eulerAngles.y - 45;
                        this.man_script.transform.eulerAngles = angles;
                    }
                    else
                    {
                        if (this.temp_direction.x > 0 && this.temp_direction.z < 0) 
                        {
                            angles = this.man_script.transform.eulerAngles;
                            angles.y = Camera.main.transform.eulerAngles.y - 45;
                            this.man_script.transform.eulerAngles = angles;
                        }
                        else
                        {
                            if (this.temp_direction.x < 0 && this.temp_direction.z < 0) 
                            {
                                angles = this.man_script.transform.eulerAngles;
                                angles.y = Camera.main.transform.eulerAngles.y + 45;
                                this.man_script.transform.eulerAngles = angles;
                            }
    
                        }
    
                    }
    
                }
    
            }
    
        }
    
        this.man_script.Jump();
    }
    
    /// <summary>
    /// Forwards to sc_camera.NextCamera with true, the same form Update uses for its fixed camera
    /// switches.
    /// </summary>
    public virtual void NextCamera(int _num)
    {
        this.script_cam.NextCamera(true, _num);
    }
    
    /// <summary>
    /// Returns the camera to on-foot view 0, following the player.
    /// </summary>
    public virtual void CameraCharacter()
    {
        this.script_cam.NextCamera(true, 0);
        this.script_cam.target = this.player;
    }
    
    /// <summary>
    /// Advances camera_int through the seated vehicle's camera_type entries, or jumps to _num when
    /// _get_camera is true; anything past the last entry becomes 0. With three entries, 2 advances
    /// to 3 and wraps to 0. The chosen entry's target is activated and followed, or the player is
    /// followed when it has none. man_script.vehicle must be set.
    /// </summary>
    public virtual void NextCameraVehicle(int _num, bool _get_camera)
    {
        sc_vehicle script_vehicle = this.man_script.vehicle.GetComponent<sc_vehicle>();
        this.camera_int++;
        if (_get_camera == true) 
        {
            this.camera_int = _num;
        }
    
        if (this.camera_int > script_vehicle.camera_type.Length - 1) 
        {
            this.camera_int = 0;
        }
    
        this.script_cam.NextCameraVehicle(true, script_vehicle.camera_type[this.camera_int].num);
        Transform _target = script_vehicle.camera_type[this.camera_int].target;
        if (_target != null) 
        {
            if (!_target.gameObject.active) 
            {
                _target.gameObject.SetActive(true);
            }
    
            this.script_cam.target = _target;
        }
        else
        {
            this.script_cam.target = this.player;
        }
    
    }
    
    /// <summary>
    /// Immediate-mode HUD, drawn only while the game is unpaused and the player is alive.
    /// </summary>
    public virtual void OnGUI()
    {
        if (this.input_man_sc.pause == false && this.man_script.death == false) 
        {
            if (this.man_script.doing != "sit_vehicle") 
            {
                // Applies when aiming with a weapon whose cross is nonzero, the case in which
                // Update hides the plain crosshair label.
                if (!(this.weapon_script.weapon.Count > 0 && this.weapon_script.weapon[this.weapon_script.weapon_index].cross == 0 || (this.mobile == false && Input.GetKey(KeyCode.Mouse1) == false) || (this.mobile == true && this.aim == false))) 
                {
                    if (Input.GetKey(KeyCode.Mouse1) || this.aim == true) 
                    {
                        // The scope image is a square as tall as the screen, centred horizontally:
                        // on 1920 × 1080 it spans x from 420 to 1500.
                        GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height / 2), 0, Screen.height, Screen.height), this.cross_texture[this.weapon_script.weapon[this.weapon_script.weapon_index].cross]);
                    }
    
                }
    
            }
    
            if (this.help.Count > 0) 
            {
                for (int i = 0; i < this.help.Count; i++) 
                {
                    // Help entries stack 20 pixels apart from y 100, starting 150 pixels in from
                    // the right edge.
                    this.DrawText(new Vector2(Screen.width - 150, 100 + 20 * i), help[i].text, help[i].gstyle);
                }
    
            }
    
            // Full-screen hit flash, shown while hit is set by Hit.
            if (this.hit == true) 
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.tex_hit);
            }
    
            // The help box draws its text twice, black and then white two pixels lower right. It
            // closes itself once help_timer, advanced here by deltaTime, passes ten.
            if (this.help_active == true) 
            {
                GUI.Box(new Rect(100, 100, 450, 600), string.Empty);
                GUI.color = Color.black;
                GUI.TextArea(new Rect(110, 110, 380, 380), help_box_text, this.gstyle_help);
                GUI.color = Color.white;
                GUI.TextArea(new Rect(112, 112, 380, 380), help_box_text, this.gstyle_help);
                this.help_timer += Time.deltaTime;
                if (this.help_timer > 10) 
                {
                    this.help_timer = 0;
                    this.help_active = false;
                }
    
            }
    
            if (this.enemy != null && this.fire == true) 
            {
                sc_man man_enemy = this.enemy.GetComponent<sc_man>();
                // The bar sits 2.2 units above the target and is skipped when pos.z is not
                // positive, that is when the target is behind the camera. Screen y is flipped
                // because GUI rects count from the top.
                Vector3 screen_point = Camera.main.WorldToScreenPoint(this.enemy.position + new Vector3(0, 2.2f, 0));
                Vector3 pos = Camera.main.transform.InverseTransformPoint(this.enemy.position + new Vector3(0, 2.2f, 0));
                // Bar width scales with screen size: 1920 + 1080 = 3000 gives a bar 100 pixels
                // wide and 20 high.
                float bar_width = (Screen.width + Screen.height) / 30;
                if (pos.z > 0) 
                {
                    GUI.color = Color.white;
                    GUI.DrawTexture(new Rect(screen_point.x - (bar_width / 2), Screen.height - screen_point.y - bar_width / 5, bar_width, bar_width / 5), this.tex_healthbar1);
                    GUI.color = Color.green;
                    // Green from two thirds of max health up, yellow below that, red below one
                    // third. The fill is bar_width / max_health × health wide, so half health
                    // fills 50 of 100 pixels.
                    if (man_enemy.health < (man_enemy.max_health / 3)) 
                    {
                        GUI.color = Color.red;
                    }
                    else
                    {
                        if (man_enemy.health < (man_enemy.max_health / 1.5f)) 
                        {
                            GUI.color = Color.yellow;
                        }
    
                    }
    
                    GUI.DrawTexture(new Rect(screen_point.x - (bar_width / 2), Screen.height - screen_point.y - bar_width / 5, bar_width / man_enemy.max_health * man_enemy.health, bar_width / 5), this.tex_healthbar2);
                }
    
            }
    
        }
    
    }
    
    /// <summary>
    /// Draws the text twice, black at the position and then white 3 pixels right and down, each in
    /// a 100 × 100 rect. GUI.color is left white afterwards.
    /// </summary>
    public virtual void DrawText(Vector2 _position, string _text, GUIStyle _style)
    {
        GUI.color = Color.black;
        GUI.Label(new Rect(_position.x, _position.y, 100, 100), _text, _style);
        GUI.color = Color.white;
        GUI.Label(new Rect(_position.x + 3, _position.y + 3, 100, 100), _text, _style);
        return;
    }
    
    public virtual bool AddHelp(int _help_text, int _gstyle, bool _other, string _text)
    {
        return false;
    }
    
    /// <summary>
    /// Drops the oldest help entry, and does nothing when the list is empty.
    /// </summary>
    public virtual void HelpFalse()
    {
        if (this.help.Count > 0) 
        {
            this.help.RemoveAt(0);
        }
    
    }
    
    /// <summary>
    /// Shows the hit flash and schedules HitFalse half a second later. With overlapping calls, the
    /// first HitFalse to run ends the flash.
    /// </summary>
    public virtual void Hit()
    {
        this.hit = true;
        this.Invoke("HitFalse", 0.5f);
    }
    
    public virtual void HitFalse()
    {
        this.hit = false;
    }
    
    /// <summary>
    /// Opens the help box with _text and restarts its ten-second timer.
    /// </summary>
    public virtual void HelpActive(string _text)
    {
        this.help_active = true;
        this.help_box_text = _text;
        this.help_timer = 0;
    }
    
    /// <summary>
    /// Closes the help box at once and replaces its text with a fixed string.
    /// </summary>
    public virtual void HelpActiveFalse()
    {
        this.help_active = false;
        this.help_box_text = "РџСѓСЃС‚Рѕ";
        this.help_timer = 0;
    }
    
    /// <summary>
    /// Orders every other living, non-player occupant of the vehicle's places to get out. Empty
    /// places and this component's own transform are skipped, and the player flag set in Start
    /// keeps the player's man seated.
    /// </summary>
    public virtual void AllGoOutVehicle(sc_vehicle _vehicle_sc)
    {
        for (int i = 0; i < _vehicle_sc.place.Length; i++) 
        {
            if (_vehicle_sc.place[i].man != null) 
            {
                if (_vehicle_sc.place[i].man != this.transform) 
                {
                    if (_vehicle_sc.place[i].man.GetComponent<sc_man>().health > 0) 
                    {
                        if (_vehicle_sc.place[i].man.GetComponent<sc_man>().player == false) 
                        {
                            _vehicle_sc.place[i].man.GetComponent<sc_man>().GoOutVehicle();
                        }
    
                    }
    
                }
    
            }
    
        }
    
    }
    
    /// <summary>
    /// Shows the death label, hides the touch controls, releases the camera from its target and
    /// slows time to 0.3. Invoke counts scaled time, so ReSpawn runs after 2 game seconds, about
    /// 6.7 real seconds.
    /// </summary>
    public virtual void PlayerDeath()
    {
        this.label_death.enabled = true;
        this.mobile_input.gameObject.SetActive(false);
        this.script_cam.rotation_speed = 10;
        this.script_cam.target = null;
        Time.timeScale = 0.3f;
        this.Invoke("ReSpawn", 2);
    }
    
    /// <summary>
    /// Time scale is restored before loading because it carries over to the next scene; the Loading
    /// scene then replaces this one.
    /// </summary>
    public virtual void ReSpawn()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Loading");
    }
    
    /// <summary>
    /// Shared money path: applies a signed amount, records it for the popup, saves the total under
    /// "money2" and plays sound_effect[0]. Negative amounts are charges, and callers check
    /// affordability themselves.
    /// </summary>
    public virtual void MoneyAdd(int _money)
    {
        this.money += _money;
        this.add_money = _money;
        PlayerPrefs.SetInt("money2", this.money);
        AudioSource.PlayClipAtPoint(this.game_sc.sound_effect[0], this.transform.position, 1);
    }
    
    /// <summary>
    /// Linear search for the slot whose weapon index equals _num. A miss returns 0, the same as a
    /// match in slot 0, so callers cannot tell the two apart.
    /// </summary>
    public virtual int GetWeapon(int _num)
    {
        int i = 0;
        for (; i < this.weapon_script.weapon.Count; i++)
        {
            if (this.weapon_script.weapon[i].index == _num) 
            {
                return i;
            }
    
        }
    
        return 0;
    }
    
    /// <summary>
    /// Ends firing from outside Update: clears fire and its timer, and tells sc_weapon to stop only
    /// for slots other than 0. The three-second timeout in Update, by contrast, always calls
    /// sc_weapon's EndFire.
    /// </summary>
    public virtual void EndFire()
    {
        this.fire_timer = 0;
        this.fire = false;
        if (this.weapon_script.weapon_index != 0) 
        {
            this.weapon_script.EndFire();
        }
    
    }
    
    /// <summary>
    /// Adds or removes a follower and rebuilds the band inventory from scratch. Adding is refused
    /// once five members exist, and a removed man is marked with dellete before being dropped. A
    /// null _band only rebuilds. The result is false whether or not it succeeded.
    /// </summary>
    public virtual bool AddBand(Transform _band, bool _add)
    {
        if (_add == true && this.band.Count >= 5) 
        {
            return false;
        }
    
        else
        {
            if (_band != null) 
            {
                if (_add == true) 
                {
                    this.band.Add(_band);
                }
                else
                {
                    _band.GetComponent<sc_man>().dellete = true;
                    this.band.Remove(_band);
                }
    
            }
    
            if (this.band.Count > 0) 
            {
                this.inv_band.enabled = true;
                this.inv_band.objects.Clear();
                this.inv_band.price.Clear();
                for (int i = 0; i < this.band.Count; i++) 
                {
                    this.inv_band.objects.Add(this.band[i].GetComponent<sc_man>().image);
                    this.inv_band.price.Add(this.band[i].GetComponent<sc_man>().health_100 + "%");
                }
    
                // The inventory's horizontal scale equals the member count, for example 3 for
                // three followers.
                this.inv_band.scale.x = band.Count;
            }
            else
            {
                this.inv_band.enabled = false;
            }
    
        }    
    
        return false;
    }
    
    /// <summary>
    /// Picks the auto-aim target. It reschedules itself first, so the loop continues even while
    /// fire is false; in that case it returns at once and leaves enemy unchanged.
    /// </summary>
    public virtual bool Aim()
    {
        Transform temp_enemy = null;
        Transform best_enemy = null;
        float temp_angle = 5;
        Vector3 temp_dir;
        this.Invoke("Aim", 0.1f);
        if (this.fire == false) 
        {
            return false;
        }
    
        // The pitch limit is 5 degrees, or 30 for slot 0. The yaw limit starts at 5 and tightens
        // to the best yaw found so far.
        float temp_angle_player = 5;
        if (this.weapon_script.weapon_index == 0) 
        {
            temp_angle_player = 30;
        }
    
        this.enemy = null;
        for (int i = 0; i < this.game_sc.man.Count; i++) 
        {
            temp_enemy = this.game_sc.man[i];
            // The man list holds the player's own transform, which must never become his own
            // target.
            if (temp_enemy != this.player) 
            {
                if (temp_enemy.GetComponent<sc_man>().health > 0) 
                {
                    // Each candidate is measured at a point 1.5 units above its position, against
                    // the camera child's angles. With slot 0, a man at 20 degrees pitch and 2
                    // degrees yaw beats one at 3 degrees yaw. If no man fits, enemy stays null.
                    temp_dir = Quaternion.LookRotation((temp_enemy.position + new Vector3(0, 1.5f, 0)) - this.camera_children.position).eulerAngles;
                    Vector3 angle_diff = Functions.Angle180Abs(temp_dir - this.camera_children.eulerAngles);
                    if (angle_diff.x < temp_angle_player && angle_diff.y < temp_angle) 
                    {
                        temp_angle = angle_diff.y;
                        best_enemy = temp_enemy;
                    }
    
                }
    
            }
    
        }
    
        if (best_enemy != null) 
        {
            this.enemy = best_enemy;
        }
    
        return false;
    }
    
    public virtual void Main()
    {
    }
    
}
