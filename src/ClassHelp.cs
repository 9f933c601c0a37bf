/*
 * A serializable class that pairs a help text with the GUIStyle it is drawn with.
 */
using System;
using UnityEngine;

[Serializable]
public class ClassHelp
{
	public string text;
	public GUIStyle gstyle;
}
