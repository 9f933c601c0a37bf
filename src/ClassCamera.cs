using System;
using UnityEngine;

/// <summary>A camera setting of sc_camera: its look mode and where "Main Camera" sits from the pivot.</summary>
[Serializable]
public class ClassCamera
{
	public int look;
	public Vector3 position;
}
