using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>A row of slots, each an image with its caption from price; scale is the size in slots.</summary>
[Serializable]
public class gui_inventory : MonoBehaviour
{
	public List<Texture2D> objects = new List<Texture2D>();
	public List<string> price = new List<string>();
	public Vector2 scale = new Vector2(1, 1);

	public virtual void OnGUI()
	{
		Rect rect = Functions.ScreenRect(transform);
		float slot = Screen.height / 10f;
		GUI.Box(new Rect(rect.x, rect.y, scale.x * slot, scale.y * slot), "");
		for (int i = 0; i < objects.Count; i++)
		{
			GUI.DrawTexture(new Rect(rect.x + i * slot, rect.y, slot, slot), objects[i]);
			GUI.Label(new Rect(rect.x + i * slot, rect.y, slot, slot), price[i], null);
		}
	}
}
