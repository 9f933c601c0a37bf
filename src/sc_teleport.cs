/*
 * Teleports the player to a target point behind a full-screen fade. OnTriggerEnter arms the
 * sequence by storing the entering player and setting processing. Update then fades the overlay in
 * over TimeSpeed seconds, moves and rotates the player to point once the overlay is opaque, and
 * fades it back out before resetting its flags. ActivateBool separately reports a house state code
 * to TeleportsManager.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_teleport : MonoBehaviour
{
    public Transform point;
    public Transform object_activate;
    public Transform object_deactivate;
    public bool processing;
    public bool second_part;
    public float timer;
    public Transform teleport_object;
    public float TimeSpeed = 0.25f;
    public gui_label black_patch; // this is a full screen overlay to signal to the user that they are being teleported.
    public Transform TeleportsManager;
    public sc_house house_sc;
    public bool DontHouseTeleport;

    /// <summary>
    /// Sends 0 if DontHouseTeleport is set, 1 if house_sc is active, and 2 otherwise; house_sc is
    /// read only when DontHouseTeleport is false.
    /// </summary>
    public virtual void ActivateBool()
    {
        if (DontHouseTeleport)
        {
            TeleportsManager.SendMessage("ActivateHouseBoolFunction", 0);
        }
        else if (house_sc.activate)
        {
            TeleportsManager.SendMessage("ActivateHouseBoolFunction", 1);
        }
        else
        {
            TeleportsManager.SendMessage("ActivateHouseBoolFunction", 2);
        }
    }

    public virtual void OnTriggerEnter(Collider _collision)
    {
        // Only a player's sc_man triggers anything, and not while its doing state is sit_vehicle.
        if (_collision != null && _collision.GetComponent<sc_man>() != null &&
            _collision.GetComponent<sc_man>().player &&
            _collision.GetComponent<sc_man>().doing != "sit_vehicle")
        {
            // The processing check keeps a second entry from replacing the target in the middle of
            // a fade.
            if (point != null && !processing)
            {
                teleport_object = _collision.transform;
                processing = true;
            }

            if (object_activate != null) object_activate.gameObject.SetActive(true);

            if (object_deactivate != null) object_deactivate.gameObject.SetActive(false);
        }
    }

    public virtual void Update()
    {
        if (processing)
        {
            if (!second_part)
            {
                if (!black_patch.enabled)
                {
                    black_patch.enabled = true;
                    black_patch.alpha = 0;
                    timer = 0;
                }

                if (!(black_patch.alpha >= 1f))
                {
                    timer = timer + Time.deltaTime;
                    // Alpha follows timer/TimeSpeed, and Lerp clamps it at 1. With TimeSpeed 0.25
                    // at 60 fps, 4 × timer reaches 1 after about 15 frames.
                    black_patch.alpha = Mathf.Lerp(0, 1f, 1 / TimeSpeed * timer);
                }
                else
                {
                    // The player is moved only once the screen is fully covered.
                    teleport_object.position = point.position;
                    teleport_object.eulerAngles = point.eulerAngles;
                    second_part = true;
                    timer = 0;
                }
            }
            else if (!(black_patch.alpha <= 0))
            {
                timer = timer + Time.deltaTime;
                black_patch.alpha = Mathf.Lerp(1f, 0, 1 / TimeSpeed * timer);
            }
            else
            {
                // Clearing both flags lets the next trigger entry start a new fade.
                second_part = false;
                processing = false;
                black_patch.enabled = false;
            }
        }
    }

    public virtual void Main()
    {
    }
}
