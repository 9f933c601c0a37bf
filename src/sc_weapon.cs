using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weapons a character holds. Slot 0 is the hands. A shot request (fire) lasts one frame; the
/// held gun shoots at target_pos, its shots spaced by its rate, spending bullets, and reloads from
/// its clips.
/// </summary>
[Serializable]
public class sc_weapon : MonoBehaviour
{
	public List<ClassWeapon> weapon = new List<ClassWeapon>();
	public int weapon_index;
	public bool fire;
	public Vector3 target_pos;
	public bool reload;
	public float reload_time = 1.5f;
	sc_weapon_info script_weapinfo;
	float fire_timer = float.PositiveInfinity;
	float reload_timer;

	public virtual void Start()
	{
		script_weapinfo = (sc_weapon_info)GameObject.Find("Game").GetComponent(typeof(sc_weapon_info));
	}
	public virtual void Update()
	{
		fire_timer += Time.deltaTime;
		if (reload)
		{
			reload_timer += Time.deltaTime;
			if (reload_timer > reload_time)
			{
				weapon[weapon_index].clips--;
				weapon[weapon_index].bullets = weapon[weapon_index].magazine;
				reload = false;
			}
		}
		else if (fire && weapon_index > 0 && fire_timer >= weapon[weapon_index].rate)
		{
			fire_timer = 0;
			Shoot(weapon[weapon_index]);
		}
		fire = false;
	}
	void Shoot(ClassWeapon _weapon)
	{
		if (_weapon.bullets <= 0)
		{
			Reload();
			return;
		}
		_weapon.bullets--;
		Vector3 origin = transform.position + Vector3.up * 1.5f;
		RaycastHit hit;
		if (!Physics.Raycast(origin, target_pos - origin, out hit, 5000)) return;
		Transform root = hit.transform.root;
		if (root.GetComponent<sc_man>()) root.GetComponent<sc_man>().Damage(_weapon.damage, 1, hit.point, (target_pos - origin).normalized, transform);
		else if (root.GetComponent<sc_vehicle>()) root.GetComponent<sc_vehicle>().Damage(_weapon.damage, transform);
		else if (hit.transform.GetComponent<sc_object_death>()) hit.transform.GetComponent<sc_object_death>().Damage(_weapon.damage);
	}
	/// <summary>
	/// Gives weapon _id of the scene's sc_weapon_info; one already held only gets the clips.
	/// Bullets or clips of 0 take the weapon's own.
	/// </summary>
	public virtual void WeaponGive(int _id, bool _select, int _bullets, int _clips)
	{
		ClassWeapon info = script_weapinfo.weapon[_id];
		ClassWeapon held = weapon.Find(w => w.index == info.index);
		int clips = _clips > 0 ? _clips : info.clips;
		if (held != null) held.clips += clips;
		else
		{
			held = info.Clone();
			held.clips = clips;
			if (_bullets > 0) held.bullets = _bullets;
			weapon.Add(held);
		}
		if (_select) WeaponSelect(weapon.IndexOf(held));
	}
	public virtual void WeaponSelect(int _slot)
	{
		weapon_index = _slot;
		reload = false;
	}
	/// <summary>Invoked on a new band member: takes the last gun given.</summary>
	public virtual void WeaponSelectInvoke()
	{
		if (weapon.Count > 1) WeaponSelect(weapon.Count - 1);
	}
	public virtual void Reload()
	{
		ClassWeapon held = weapon[weapon_index];
		if (reload || weapon_index == 0 || held.clips <= 0 || held.bullets >= held.magazine) return;
		reload = true;
		reload_timer = 0;
	}
	public virtual void EndFire()
	{
		fire = false;
	}
	/// <summary>Turns the body to the aim's yaw; the pitch stays with the camera.</summary>
	public virtual void RotateTo(float _pitch, float _yaw)
	{
		transform.eulerAngles = new Vector3(0, _yaw, 0);
	}
}
