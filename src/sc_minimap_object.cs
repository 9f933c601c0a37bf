using System;
using UnityEngine;

/// <summary>A minimap marker: it follows target; tex_arrow points toward a far target.</summary>
[Serializable]
public class sc_minimap_object : MonoBehaviour
{
	public Transform target;
	public Texture2D tex_arrow;

	public virtual void Update()
	{
		if (target) transform.position = target.position;
	}
}
