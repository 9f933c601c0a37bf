/*
 * Burns whatever it is attached under for five seconds, then destroys itself. Damage runs shortly
 * after Start and then every second while active, hitting a root sc_man for 10, a root sc_vehicle
 * for 100, or else a parent sc_object_death for 10, with root as the source.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_fire : MonoBehaviour
{
	public Transform root;
	public void Start ()
	{
		Destroy(gameObject, 5);
		Invoke("Damage", 0.01f);
	}
	public bool Damage ()
	{
		if (gameObject.active)
		{
			if(transform.root.GetComponent(typeof(sc_man)))
			{
				((sc_man)transform.root.GetComponent(typeof(sc_man))).enemy = root;
				((sc_man)transform.root.GetComponent(typeof(sc_man))).Damage(10, 0, Vector3.zero, Vector3.zero, root);
			}
			else if(transform.root.GetComponent(typeof(sc_vehicle)))
			{
				((sc_vehicle)transform.root.GetComponent(typeof(sc_vehicle))).Damage(100, root);
			}
			else if(transform.parent && transform.parent.gameObject.active && transform.parent.GetComponent(typeof(sc_object_death)))
			{
				((sc_object_death)transform.parent.GetComponent(typeof(sc_object_death))).Damage(10);
			}
			Invoke("Damage", 1);
		}
		return true;
	}
}
