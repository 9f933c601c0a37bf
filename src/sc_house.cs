/*
 * A house the player can buy: whether it is owned is saved in PlayerPrefs under "house_" plus
 * index, and the key "start_house2" holds the index of the house chosen as start house. Start
 * shows the object_0/icon_0 pair for an unowned house and the object_1/icon_1 pair for an owned
 * one. While the player's character stands in the trigger on foot, OnTriggerStay shows the buy
 * prompt or the save button, and OnTriggerExit hides whichever of them belongs to the current
 * state. Each frame, Update spins rotate_object, hides the help message after three seconds, and
 * turns spawn_car on or off to match start_house2.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_house : MonoBehaviour
{
    /// <summary>
    /// Forms the PlayerPrefs key "house_" plus index and is compared with "start_house2", so each
    /// house needs its own value.
    /// </summary>
    public int index;
    public int price;
    public sc_player player_sc;
    public Transform input_house;
    public Transform rotate_object;
    public Transform object_0;
    public Transform object_1;
    public Transform icon_0;
    public Transform icon_1;
    public InputManager script_input;
    public Transform spawn_car;
    /// <summary>
    /// Indexed by script_input.language_num; language entries 0 to 3 give the buy prompt, bought
    /// message, saved message and save-button label.
    /// </summary>
    public ClassLanguage[] text;
    public bool activate;
    /// <summary>
    /// Set when label_4 is shown; Update then counts help_timer up and hides the label.
    /// </summary>
    private bool help;
    private float help_timer;

    public sc_house()
    {
        price = 10000;
    }

    public virtual void Start()
    {
        // GetInt returns 0 for a missing key, so a house never bought starts unowned.
        if (PlayerPrefs.GetInt("house_" + index) == 1)
        {
            object_0.gameObject.SetActive(false);
            icon_0.gameObject.SetActive(false);
            activate = true;
        }
        else
        {
            object_1.gameObject.SetActive(false);
            icon_1.gameObject.SetActive(false);
        }
    }

    public virtual void Update()
    {
        if (rotate_object)
        {
            // Adds 50 degrees per second of yaw, whatever the frame rate.
            float angle = rotate_object.eulerAngles.y + 50 * Time.deltaTime;
            Vector3 eulerAngles = rotate_object.eulerAngles;
            eulerAngles.y = angle;
            rotate_object.eulerAngles = eulerAngles;
        }
        if (help)
        {
            help_timer += Time.deltaTime;
            if (help_timer > 3f)
            {
                script_input.label_4.gameObject.SetActive(false);
                help = false;
                help_timer = 0f;
            }
        }
        if (spawn_car)
        {
            // Only the house whose index equals start_house2 keeps spawn_car active; with no saved
            // key GetInt gives 0, so the house with index 0 counts as the start house.
            if (PlayerPrefs.GetInt("start_house2") != index && spawn_car.gameObject.active)
            {
                // Runs DestroyCurrentCar on spawn_car's components before it is disabled.
                spawn_car.SendMessage("DestroyCurrentCar");
                spawn_car.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt("start_house2") == index && !spawn_car.gameObject.active)
            {
                spawn_car.gameObject.SetActive(true);
            }
        }
    }

    public virtual void OnTriggerStay(Collider _collision)
    {
        // Reacts only to a collider with an sc_man whose player flag is set and that is not
        // sitting in a vehicle.
        if (_collision && _collision.GetComponent<sc_man>() && _collision.GetComponent<sc_man>().player && _collision.GetComponent<sc_man>().doing != "sit_vehicle")
        {
            script_input.houseSaveButton.text = text[script_input.language_num].language[3];
            if (!activate)
            {
                if (!input_house.gameObject.active)
                {
                    input_house.gameObject.SetActive(true);
                }
                script_input.label_2.text = text[script_input.language_num].language[0];
                script_input.label_3.text = price.ToString() + " $";
                // Buying needs money of at least price: with price 10000, money 9999 does nothing
                // and money 10000 buys.
                if (script_input.houseBuyButton.IsDownPressed() && player_sc.money >= price)
                {
                    // Ownership is written to PlayerPrefs before the visuals switch, so Start
                    // shows the owned pair on the next load.
                    PlayerPrefs.SetInt("house_" + index, 1);
                    input_house.gameObject.SetActive(false);
                    object_0.gameObject.SetActive(false);
                    icon_0.gameObject.SetActive(false);
                    object_1.gameObject.SetActive(true);
                    icon_1.gameObject.SetActive(true);
                    script_input.label_4.gameObject.SetActive(true);
                    script_input.label_4.text = text[script_input.language_num].language[1];
                    player_sc.MoneyAdd(-price);
                    activate = true;
                    // Starts the three-second countdown in Update that hides label_4.
                    help = true;
                }
            }
            else
            {
                if (!script_input.houseSaveButton.gameObject.active)
                {
                    script_input.houseSaveButton.gameObject.SetActive(true);
                }
                if (script_input.houseSaveButton.down_pressed)
                {
                    script_input.label_4.gameObject.SetActive(true);
                    script_input.label_4.text = text[script_input.language_num].language[2];
                    help = true;
                    // Every house compares this value in its Update, so the car moves to this
                    // house from the next frame on.
                    PlayerPrefs.SetInt("start_house2", index);
                }
            }
        }
    }

    public virtual void OnTriggerExit(Collider _collision)
    {
        if (_collision && _collision.GetComponent<sc_man>() && _collision.GetComponent<sc_man>().player && _collision.GetComponent<sc_man>().doing != "sit_vehicle")
        {
            if (!activate)
            {
                if (input_house.gameObject.active)
                {
                    input_house.gameObject.SetActive(false);
                }
            }
            else if (script_input.houseSaveButton.gameObject.active)
            {
                script_input.houseSaveButton.gameObject.SetActive(false);
            }
        }
    }
}
