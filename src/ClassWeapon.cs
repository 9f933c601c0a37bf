using System;
using UnityEngine;

/// <summary>
/// One weapon: its id (index), name, HUD image, scope texture (cross, 0 for none), the bullets in
/// the magazine and the clips in reserve, the magazine size, the damage of a shot and the seconds
/// between shots.
/// </summary>
[Serializable]
public class ClassWeapon
{
	public int index;
	public string _name;
	public Texture2D image;
	public int cross;
	public int bullets;
	public int clips;
	public int magazine;
	public int damage;
	public float rate;

	public ClassWeapon Clone()
	{
		return (ClassWeapon)MemberwiseClone();
	}
}
