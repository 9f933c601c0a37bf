using System;
using UnityEngine;

/// <summary>A band member; boss is the one it serves.</summary>
[Serializable]
public class sc_band : MonoBehaviour
{
	public Transform boss;
}
