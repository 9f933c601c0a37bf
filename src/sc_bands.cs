/// <summary>
/// Sells gang members to the player from a trigger zone. While the player's man stands inside and
/// not seated in a vehicle, it shows a localized prompt and the price. A button press with enough
/// money and fewer than five members charges the price and spawns a random member at the spawn
/// point. Update spins a display object and hides the purchase message after about a second.
/// </summary>
[System.Serializable]
public class sc_bands : UnityEngine.MonoBehaviour
{
    public int index;
    public int price;
    public sc_player player_sc;
    public sc_game script_game;
    public UnityEngine.Transform gui;
    public UnityEngine.Transform rotate_object;
    public UnityEngine.Transform spawn_point;
    public gui_label lab_info;
    public gui_label lab_price;
    public gui_label lab_help;
    public Button button;
    public UnityEngine.Transform[] mans;
    public ClassLanguage[] text;
    public InputManager script_input;
    private bool help;
    private float help_timer;
    /// <summary>
    /// Default price; a value saved on the serialized field in Unity replaces it.
    /// </summary>
    public sc_bands() => price = 10000;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (rotate_object)
        {
            // Turns 50 degrees per second around Y, independent of frame rate.
            float angle = rotate_object.eulerAngles.y + (50 * UnityEngine.Time.deltaTime);
            UnityEngine.Vector3 angles = rotate_object.eulerAngles;
            angles.y = angle;
            rotate_object.eulerAngles = angles;
        }

        if (help)
        {
            // Refreshed each frame so a language switch shows at once; entry 1 is the purchase
            // message.
            lab_help.text = text[script_input.language_num].language[1];
            help_timer += UnityEngine.Time.deltaTime;
            // Timer counts seconds and resets to zero, so each purchase gets a fresh one-second
            // display.
            if (help_timer > 1)
            {
                lab_help.enabled = false;
                help = false;
                help_timer = 0;
            }
        }
    }

    public virtual void OnTriggerStay(UnityEngine.Collider _collision)
    {
        if (_collision && _collision.GetComponent<sc_man>() && _collision.GetComponent<sc_man>().player && _collision.GetComponent<sc_man>().doing != "sit_vehicle")
        {
            if (!gui.gameObject.active) gui.gameObject.SetActive(true);
            lab_info.text = text[script_input.language_num].language[0];
            lab_price.text = price + " $";

            // The count cap means with 4 members one more can be bought, with 5 none.
            if (button.IsDownPressed() && player_sc.money >= price && player_sc.band.Count < 5)
            {
                lab_help.enabled = true;
                lab_help.text = text[script_input.language_num].language[1];
                player_sc.MoneyAdd(-price);
                help = true;
                // The integer Random.Range excludes its maximum, so any prefab index from 0 to
                // Length-1 can be chosen.
                UnityEngine.Transform _new = (UnityEngine.Transform)UnityEngine.Object.Instantiate(mans[UnityEngine.Random.Range(0, mans.Length)], spawn_point.position, spawn_point.rotation);
                script_game.CreateMinimapObject(9, _new, _new.position);
                _new.GetComponent<sc_band>().boss = player_sc.player;
                _new.GetComponent<sc_man>().dellete = false;
                _new.GetComponent<sc_weapon>().Invoke("WeaponSelectInvoke", 0.5f);
                player_sc.AddBand(_new, true);
            }
        }
    }

    public virtual void OnTriggerExit(UnityEngine.Collider _collision)
    {
        // Same on-foot player check as OnTriggerStay.
        if (_collision && _collision.GetComponent<sc_man>()
             && _collision.GetComponent<sc_man>().player
             && _collision.GetComponent<sc_man>().doing != "sit_vehicle"
             && gui.gameObject.active) gui.gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
