using System;
using UnityEngine;

/// <summary>
/// The camera rig on "Camera": it follows target, turns with the mouse, pitches camera_child by
/// rotate_y and puts "Main Camera" where the current setting (camera_type) says. On foot index 0
/// is free, 1 over the shoulder and 2 aiming; in a vehicle the vehicle settings are used.
/// </summary>
[Serializable]
public class sc_camera : MonoBehaviour
{
	public Transform target;
	public int index;
	public ClassCamera camera_type;
	public ClassCamera[] cameras;
	public ClassCamera[] cameras_vehicle;
	public Transform camera_children;
	public float rotate_y;
	public float rotation_speed = 3;
	Transform main_camera;

	public virtual void Start()
	{
		camera_children = transform.FindChild("camera_child");
		main_camera = camera_children.FindChild("Main Camera");
		NextCamera(true, 0);
	}
	public virtual void LateUpdate()
	{
		Vector3 angles = transform.eulerAngles;
		angles.y += Input.GetAxis("Mouse X") * rotation_speed;
		transform.eulerAngles = angles;
		rotate_y = Mathf.Clamp(Functions.AngleSingle180(rotate_y - Input.GetAxis("Mouse Y") * rotation_speed), -80, 80);
		camera_children.localEulerAngles = new Vector3(rotate_y, 0, 0);
		if (target) transform.position = target.position;
		main_camera.localPosition = camera_type.position;
	}
	/// <summary>With _set goes to setting _num, else to the next one.</summary>
	public virtual void NextCamera(bool _set, int _num)
	{
		camera_type = Select(cameras, _set, _num);
	}
	public virtual void NextCameraVehicle(bool _set, int _num)
	{
		camera_type = Select(cameras_vehicle, _set, _num);
	}
	ClassCamera Select(ClassCamera[] _list, bool _set, int _num)
	{
		index = _set ? _num : (index + 1) % _list.Length;
		return _list[index];
	}
}
