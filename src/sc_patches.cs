using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>The path points of cars and boats, on "Game".</summary>
[Serializable]
public class sc_patches : MonoBehaviour
{
	public List<ClassPointCar> point_car = new List<ClassPointCar>();
}
