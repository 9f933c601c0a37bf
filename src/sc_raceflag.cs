using System;
using UnityEngine;

/// <summary>The race checkpoint, and the place it is parked while no race runs.</summary>
[Serializable]
public class sc_raceflag : MonoBehaviour
{
	public Transform CheckPoint;
	public Transform OffPoint;
}
