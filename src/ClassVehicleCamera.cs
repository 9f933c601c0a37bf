using System;
using UnityEngine;

/// <summary>One of a vehicle's cameras: the sc_camera vehicle setting num, and what it follows.</summary>
[Serializable]
public class ClassVehicleCamera
{
	public int num;
	public Transform target;
}
