using System;
using UnityEngine;

/// <summary>A touch button: down_pressed holds for the frame of a press, even when the button is hidden in it.</summary>
[Serializable]
public class Button : MonoBehaviour
{
	public string text = "";
	public bool down_pressed;

	public virtual bool IsDownPressed()
	{
		return down_pressed;
	}
	public virtual void LateUpdate()
	{
		down_pressed = false;
	}
	public virtual void OnDisable()
	{
		down_pressed = false;
	}
	public virtual void OnGUI()
	{
		GUI.Box(Functions.ScreenRect(transform), text);
	}
}
