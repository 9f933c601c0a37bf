using System;
using UnityEngine;

/// <summary>The race flag of the game, on "Game".</summary>
[Serializable]
public class sc_spawner : MonoBehaviour
{
	public Transform RaceFlag;
}
