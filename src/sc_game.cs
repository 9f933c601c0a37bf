using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared game state on "Game": the player, every character in the scene, the lanterns and the
/// sound effects. Minimap requests are handed on to the scene's sc_minimap.
/// </summary>
[Serializable]
public class sc_game : MonoBehaviour
{
	public Transform player;
	public List<Transform> man = new List<Transform>();
	public List<Transform> lanternsList = new List<Transform>();
	public bool[] helecopter_active = new bool[1];
	public AudioClip[] sound_effect;
	public sc_minimap minimap_sc;

	public virtual bool CreateMinimapObject(int _num, Transform _object, Vector3 _pos)
	{
		return minimap_sc.CreateMinimapObject(_num, _object, _pos);
	}
	public virtual void DeleteMinimapObject(Transform _object, Transform _minimap_object)
	{
		minimap_sc.DeleteMinimapObject(_object, _minimap_object);
	}
	public virtual void DeleteAllMinimapObject()
	{
		minimap_sc.DeleteAllMinimapObject();
	}
}
