using System;

/// <summary>A text in each language.</summary>
[Serializable]
public class ClassLanguage
{
	public string[] language;
}
