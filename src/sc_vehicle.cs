using System;
using UnityEngine;

/// <summary>
/// A vehicle with seats (place; place_drive is the driver's). With the engine on and a driver,
/// throttle speeds it up or down and steer turns it; without, it rolls to a stop.
/// </summary>
[Serializable]
public class sc_vehicle : MonoBehaviour
{
	public ClassPlace[] place;
	public int place_drive;
	public Transform driver;
	public bool engine_work;
	public float throttle;
	public float steer;
	public Vector3 rotate;
	public Transform sirena;
	public ClassVehicleCamera[] camera_type;
	public bool health_bar;
	public bool dellete;
	public int health = 1000;
	public float speed_max = 20;
	public float speed;

	public virtual void Update()
	{
		// A vehicle marked for deletion waits until the player is out of it.
		if (dellete && !Array.Exists(place, p => p.man && p.man.GetComponent<sc_man>().player)) Destroy(gameObject);
	}
	public virtual void FixedUpdate()
	{
		if (engine_work && driver)
		{
			speed = Mathf.Clamp(speed + throttle * 10 * Time.deltaTime, -speed_max / 3, speed_max);
			Vector3 angles = transform.eulerAngles;
			angles.y += steer * speed * 3 * Time.deltaTime;
			transform.eulerAngles = angles;
		}
		else StopVehicle(5);
		transform.position += transform.TransformDirection(Vector3.forward) * speed * Time.deltaTime;
	}
	public virtual void EngineStart()
	{
		engine_work = health > 0;
	}
	public virtual void EngineStop()
	{
		engine_work = false;
	}
	/// <summary>Brakes: takes _force units a second off the speed.</summary>
	public virtual void StopVehicle(float _force)
	{
		speed -= Mathf.Clamp(speed, -_force * Time.deltaTime, _force * Time.deltaTime);
	}
	public virtual void Damage(int _damage, Transform _attacker)
	{
		health = Math.Max(health - _damage, 0);
		if (health == 0) EngineStop();
	}
}
