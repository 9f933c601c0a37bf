using System;
using UnityEngine;

[Serializable]
public class Functions
{
	/// <summary>Folds an angle into -180..180.</summary>
	public static float AngleSingle180(float _angle)
	{
		_angle %= 360;
		if (_angle > 180) _angle -= 360;
		if (_angle < -180) _angle += 360;
		return _angle;
	}
	/// <summary>Folds each axis into its absolute gap, 0..180.</summary>
	public static Vector3 Angle180Abs(Vector3 _angle)
	{
		return new Vector3(Mathf.Abs(AngleSingle180(_angle.x)), Mathf.Abs(AngleSingle180(_angle.y)), Mathf.Abs(AngleSingle180(_angle.z)));
	}
	/// <summary>The screen rectangle of a HUD element: its position and scale are fractions of the screen, y up.</summary>
	public static Rect ScreenRect(Transform _transform)
	{
		return new Rect(_transform.position.x * Screen.width, (1 - _transform.position.y) * Screen.height, _transform.localScale.x * Screen.width, _transform.localScale.y * Screen.height);
	}
}
