using System;
using UnityEngine;

/// <summary>A HUD label: its texture and text drawn at its place, faded by alpha.</summary>
[Serializable]
public class gui_label : MonoBehaviour
{
	public string text = "";
	public Texture2D texture;
	public float alpha = 1;
	public GUIStyle gui_style = new GUIStyle();

	public virtual void OnGUI()
	{
		Rect rect = Functions.ScreenRect(transform);
		GUI.color = new Color(1, 1, 1, alpha);
		if (texture) GUI.DrawTexture(rect, texture);
		GUI.Label(rect, text, gui_style);
		GUI.color = Color.white;
	}
}
