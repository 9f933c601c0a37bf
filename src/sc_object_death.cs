using System;
using UnityEngine;

/// <summary>An object that breaks: destroyed when its health runs out.</summary>
[Serializable]
public class sc_object_death : MonoBehaviour
{
	public float health = 100;

	public virtual void Damage(float _damage)
	{
		health -= _damage;
		if (health <= 0) Destroy(gameObject);
	}
}
