using System;
using UnityEngine;

/// <summary>The flag sc_test sets.</summary>
[Serializable]
public class te : MonoBehaviour
{
	public bool perdew;
}
