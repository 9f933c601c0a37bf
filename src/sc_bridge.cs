/*
 * Raises or lowers a bridge to follow a traffic light: phase 1 sends it up to local height 15 and
 * phase 2 sends it down to 0, moving 2 units per second and playing a sound while it moves.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_bridge : MonoBehaviour
{
	public Transform bridge;
	public sc_trafic_light traffic;
	public AudioSource sound;
	bool up;

	public void Start()
	{
		
	}
	public void Update ()
	{
		// Any other phase keeps the previous direction.
		if (traffic.num == 1) up = true;
		if (traffic.num == 2) up = false;
		if (up) Up();
		else Down();
	}
	public void Up ()
	{
		// An overshoot past 15 is snapped back to exactly 15 on the next frame.
		if (bridge.localPosition.y < 15)
		{
			Vector3 v = bridge.localPosition; 
			v.y += 2 * Time.deltaTime;
			bridge.localPosition = v;
            if (!sound.isPlaying) sound.Play();
		}
		else if (bridge.localPosition.y > 15)
		{
			Vector3 v = bridge.localPosition;
			v.y = 15;
			bridge.localPosition = v;
		}
	}
	public void Down ()
	{
		if (bridge.localPosition.y > 0)
		{
			Vector3 v = bridge.localPosition; 
			v.y -= 2 * Time.deltaTime;
			bridge.localPosition = v;
            if (!sound.isPlaying) sound.Play();
		}
		else if (bridge.localPosition.y < 0)
		{
			Vector3 v = bridge.localPosition;
			v.y = 0;
			bridge.localPosition = v;
		}
	}
}
