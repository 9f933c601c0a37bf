/*
 * Shows the objects in objects while the player's character, on foot, stays inside this trigger,
 * and hides them when it leaves; other characters and a player seated in a vehicle change nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_hitarea : MonoBehaviour
{
    public Transform[] objects;

    public sc_hitarea()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerStay(Collider _collision)
    {
        // OnTriggerStay fires each physics step while inside, so an object switched off meanwhile
        // comes back on.
        if (_collision && _collision.GetComponent<sc_man>() && _collision.GetComponent<sc_man>().player && _collision.GetComponent<sc_man>().doing != "sit_vehicle")
        {
            int i = 0;
            Transform[] items = objects;
            for (int length = items.Length; i < length; i++)
            {
                if (!items[i].gameObject.active)
                {
                    items[i].gameObject.SetActive(true);
                }
            }
        }
    }

    public virtual void OnTriggerExit(Collider _collision)
    {
        // Leaving while seated in a vehicle fails this test, so the objects stay shown.
        if (_collision && _collision.GetComponent<sc_man>() && _collision.GetComponent<sc_man>().player && _collision.GetComponent<sc_man>().doing != "sit_vehicle")
        {
            int i = 0;
            Transform[] items = objects;
            for (int length = items.Length; i < length; i++)
            {
                if (items[i].gameObject.active)
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
