using System;
using UnityEngine;

/// <summary>A seat of a vehicle and the character in it.</summary>
[Serializable]
public class ClassPlace
{
	public Transform man;
}
