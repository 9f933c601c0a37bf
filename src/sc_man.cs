using System;
using UnityEngine;

/// <summary>
/// Every character, the player's too. doing holds the current action: "" (standing), "run",
/// "fight", "fall" (in the air), "parachute", "ragdoll", "swim", "go_to_vehicle", "sit_vehicle"
/// or "death". The body moves through its Rigidbody.
/// </summary>
[Serializable]
public class sc_man : MonoBehaviour
{
	public bool player;
	public sc_player player_sc;
	public string doing = "";
	public Transform vehicle;
	public ClassPlace vehicle_place;
	public Transform enemy;
	public int health = 1000;
	public int max_health = 1000;
	public int health_100 = 100;
	public int armor;
	public int max_armor = 1000;
	public int wanted_score;
	public bool danger;
	public bool death;
	public bool dellete;
	public int team;
	public bool runing;
	public float speed_max = 2;
	public int can_doing;
	public Transform bip_target;
	public Texture2D image;
	public Transform parachute;
	sc_game game_sc;
	Rigidbody body;
	bool moved;
	float ground;
	float doing_timer;

	public virtual void Start()
	{
		game_sc = (sc_game)GameObject.Find("Game").GetComponent(typeof(sc_game));
		player_sc = (sc_player)game_sc.GetComponent(typeof(sc_player));
		body = GetComponent<Rigidbody>();
		game_sc.man.Add(transform);
	}
	public virtual void Update()
	{
		if (dellete)
		{
			game_sc.man.Remove(transform);
			Destroy(gameObject);
		}
	}
	public virtual void FixedUpdate()
	{
		doing_timer += Time.deltaTime;
		if (doing == "fall" || doing == "parachute")
		{
			// In the air gravity pulls until the body is back at the height it left; an open
			// parachute sinks at 2 units a second.
			Vector3 v = body.velocity;
			v.y = doing == "fall" ? v.y - 9.81f * Time.deltaTime : -2;
			body.velocity = v;
			if (transform.position.y <= ground && v.y < 0)
			{
				transform.position = new Vector3(transform.position.x, ground, transform.position.z);
				body.velocity = Vector3.zero;
				if (parachute) parachute.gameObject.SetActive(false);
				doing = "";
			}
		}
		else if (doing == "go_to_vehicle")
		{
			Vector3 to = vehicle.position - transform.position;
			to.y = 0;
			if (to.magnitude < 2) SitVehicle();
			else body.velocity = to.normalized * 2.5f;
		}
		else if (doing == "sit_vehicle")
		{
			transform.position = vehicle.position;
			body.velocity = Vector3.zero;
		}
		else
		{
			if ((doing == "ragdoll" && doing_timer > 3) || (doing == "fight" && doing_timer > 0.5f)) doing = "";
			if (!moved)
			{
				body.velocity = new Vector3(0, body.velocity.y, 0);
				if (doing == "run") doing = "";
			}
		}
		moved = false;
	}
	/// <summary>
	/// Runs toward _direction taken relative to the camera yaw _angle, and turns the body that way.
	/// speed_max is 1 to walk and 2 to run; runing sprints, unless _walk is asked.
	/// </summary>
	public virtual void Run(Vector3 _direction, float _angle, bool _walk)
	{
		if (death || doing == "ragdoll" || doing == "go_to_vehicle" || doing == "sit_vehicle") return;
		Vector3 direction = Quaternion.Euler(0, _angle, 0) * _direction.normalized;
		float speed = speed_max * (runing && !_walk ? 5 : 2.5f);
		body.velocity = new Vector3(direction.x * speed, body.velocity.y, direction.z * speed);
		transform.eulerAngles = new Vector3(0, Quaternion.LookRotation(direction).eulerAngles.y, 0);
		moved = true;
		if (doing == "" || doing == "fight") doing = "run";
	}
	public virtual void Jump()
	{
		if (death || !(doing == "" || doing == "run" || doing == "swim")) return;
		ground = transform.position.y;
		body.velocity = new Vector3(body.velocity.x, 5, body.velocity.z);
		doing = "fall";
	}
	/// <summary>
	/// A melee blow toward _angle, over after 0.5 s: the first living character in the game's list
	/// that stands within 2 units in front is hit.
	/// </summary>
	public virtual void Fight(int _kind, float _angle)
	{
		if (death || doing == "sit_vehicle" || doing == "go_to_vehicle") return;
		transform.eulerAngles = new Vector3(0, _angle, 0);
		doing_timer = 0;
		doing = "fight";
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		foreach (Transform other in game_sc.man)
		{
			sc_man man = other.GetComponent<sc_man>();
			Vector3 to = other.position - transform.position;
			if (man != this && !man.death && to.magnitude < 2 && Vector3.Dot(to.normalized, forward) > 0.7f)
			{
				man.Damage(100, _kind, other.position, forward, transform);
				return;
			}
		}
	}
	public virtual void FightFalse()
	{
		if (doing == "fight") doing = "";
	}
	/// <summary>
	/// Armour takes the damage first, then health. At 0 health the character dies, once; a kill by
	/// the player raises the player's wanted level, up to 600.
	/// </summary>
	public virtual void Damage(int _damage, int _type, Vector3 _point, Vector3 _force, Transform _attacker)
	{
		if (death) return;
		enemy = _attacker;
		int absorbed = Math.Min(armor, _damage);
		armor -= absorbed;
		health = Math.Max(health - (_damage - absorbed), 0);
		health_100 = health * 100 / max_health;
		body.AddForce(_force);
		if (player)
		{
			if (absorbed > 0) PlayerPrefs.SetInt("armor2", armor);
			player_sc.Hit();
		}
		if (health > 0) return;
		death = true;
		doing = "death";
		sc_man killer = _attacker ? _attacker.GetComponent<sc_man>() : null;
		if (player) player_sc.PlayerDeath();
		else if (killer && killer.player)
		{
			killer.wanted_score = Math.Min(killer.wanted_score + 100, 600);
			killer.danger = true;
		}
	}
	public virtual void AddHP(int _health)
	{
		health = Math.Min(health + _health, max_health);
		health_100 = health * 100 / max_health;
	}
	public virtual void GiveArmor(int _armor)
	{
		armor = Math.Min(armor + _armor, max_armor);
		if (player) PlayerPrefs.SetInt("armor2", armor);
	}
	public virtual void GiveParachute()
	{
		parachute = new GameObject("parachute").transform;
		parachute.parent = transform;
		parachute.gameObject.SetActive(false);
		if (player) PlayerPrefs.SetInt("parachute2", 1);
	}
	public virtual void OpenParachute()
	{
		if (doing != "fall" || !parachute) return;
		parachute.gameObject.SetActive(true);
		doing = "parachute";
	}
	/// <summary>
	/// Walks to the nearest vehicle within 10 units that has a free seat, and keeps that seat; with
	/// _drive the driver seat is taken when it is free.
	/// </summary>
	public virtual void FindVehicle(bool _drive)
	{
		sc_vehicle best = null;
		ClassPlace seat = null;
		float nearest = 10;
		foreach (sc_vehicle v in FindObjectsOfType<sc_vehicle>())
		{
			ClassPlace free = _drive && !v.place[v.place_drive].man ? v.place[v.place_drive] : Array.Find(v.place, p => !p.man);
			float distance = Vector3.Distance(v.transform.position, transform.position);
			if (free != null && distance < nearest)
			{
				best = v;
				seat = free;
				nearest = distance;
			}
		}
		if (best == null || death) return;
		vehicle = best.transform;
		vehicle_place = seat;
		seat.man = transform;
		can_doing = 0;
		doing = "go_to_vehicle";
	}
	/// <summary>
	/// Takes the kept seat; a driver starts the engine. The player gets the car controls and the
	/// vehicle's first camera.
	/// </summary>
	void SitVehicle()
	{
		sc_vehicle v = vehicle.GetComponent<sc_vehicle>();
		if (vehicle_place == v.place[v.place_drive])
		{
			v.driver = transform;
			v.EngineStart();
		}
		can_doing = 3;
		doing = "sit_vehicle";
		if (!player) return;
		player_sc.input_man_sc.car_control.gameObject.SetActive(true);
		player_sc.input_man_sc.backCameraButton.gameObject.SetActive(true);
		player_sc.input_man_sc.backCameraButton2.gameObject.SetActive(true);
		player_sc.NextCameraVehicle(0, true);
	}
	/// <summary>Gives up walking to a vehicle.</summary>
	public virtual void Move()
	{
		if (doing == "go_to_vehicle") LeaveVehicle();
	}
	/// <summary>Frees the seat and stands beside the vehicle, on its left; the player's camera comes back to him.</summary>
	public virtual void GoOutVehicle()
	{
		transform.position = vehicle.TransformPoint(new Vector3(-2, 0, 0));
		LeaveVehicle();
		if (player) player_sc.CameraCharacter();
	}
	void LeaveVehicle()
	{
		sc_vehicle v = vehicle.GetComponent<sc_vehicle>();
		if (v.driver == transform) v.driver = null;
		vehicle_place.man = null;
		vehicle = null;
		vehicle_place = null;
		can_doing = 0;
		doing = "";
	}
	/// <summary>The body goes limp for 3 seconds.</summary>
	public virtual void RagDoll()
	{
		if (death || doing == "sit_vehicle") return;
		doing_timer = 0;
		doing = "ragdoll";
	}
	public virtual void Swim()
	{
		if (!death && doing != "sit_vehicle") doing = "swim";
	}
}
