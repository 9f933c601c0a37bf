using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>A point of the car and boat paths, with the indices of its neighbours.</summary>
[Serializable]
public class ClassPointCar
{
	public Vector3 _position;
	public Vector3 _rotation;
	public bool boat;
	public int index;
	public List<int> near_point = new List<int>();
}
