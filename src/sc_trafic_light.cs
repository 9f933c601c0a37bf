using System;
using UnityEngine;

/// <summary>A traffic light: num steps through the states 0, 1 and 2, each lasting time seconds.</summary>
[Serializable]
public class sc_trafic_light : MonoBehaviour
{
	public int num;
	public float time = 10;
	float timer;

	public virtual void Update()
	{
		timer += Time.deltaTime;
		if (timer > time)
		{
			timer = 0;
			num = (num + 1) % 3;
		}
	}
}
