/*
 * Holds an array of ClassWeapon entries set in the inspector; Start does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_weapon_info : MonoBehaviour
{
	public ClassWeapon[] weapon;

	public void Start ()
	{
	}
}
