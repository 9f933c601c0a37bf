/*
 * Hides its own GameObject one second after Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_active_false : MonoBehaviour
{
	public void Start ()
	{
		Invoke("ActivateFalse", 1);
	}
	public void ActivateFalse ()
	{
		gameObject.SetActive(false);
	}
}
