/*
 * Acts as a water volume: non-trigger colliders entering its trigger play a hit sound whose volume
 * depends on the body's mass. Bodies staying inside are pushed up, drawn toward the volume's
 * centre and slowed. Both trigger handlers resolve the Rigidbody the same way. This object's own y
 * position serves as the water surface.
 */
using UnityEngine;

public class sc_water_physic : MonoBehaviour
{
	public float force = 1000;
	public float force_min = 2;
	public Transform collision_transform;
	public AudioClip sound_hit;
	public Transform[] particle_hit;

	/// <summary>
	/// Only OnTriggerEnter adds Time.deltaTime to this, and it resets to zero only when a sound
	/// plays, so another sound needs more than 0.01 of summed entry time.
	/// </summary>
	public float timer;

	void Start ()
	{
	}

	void Update ()
	{
	}

	// TRIGGER

    void OnTriggerEnter(Collider _collision)
    {
		collision_transform = _collision.transform;
		Transform body = _collision.transform;

		if (_collision && !_collision.isTrigger)
		{
			// Find rigidbody
			if (body.parent && !body.GetComponent<Rigidbody>())
			{
				// A collider without its own Rigidbody uses the root's first, then the parent's.
				// If neither has one, body stays the collider and no effect applies.
				if (body.root.GetComponent<Rigidbody>())
				{
					body = body.root;
				}
				else
				{
					if (body.parent.GetComponent<Rigidbody>())
					{
						body = body.parent;
					}
				}
			}

			timer += Time.deltaTime;
			
			// SHINE FX & SOUND
			if (body.GetComponent<Rigidbody>() && timer > 0.01f)
			{
				if (body.GetComponent<Rigidbody>().velocity.magnitude > 5)
				{
					timer = 0;
					
					float volume = 0.2f;
					
					// Mass above 500 gives volume 2, above 50 gives 1, otherwise 0.2.
					if (body.GetComponent<Rigidbody>().mass > 500)
					{
						volume = 2;
					}
					else if (body.GetComponent<Rigidbody>().mass > 50)
					{
						volume = 1;
					}
				
					if (sound_hit) AudioSource.PlayClipAtPoint(sound_hit, body.position, volume);
				}
			}
		}
    }

	// TRIGGER

    void OnTriggerStay(Collider _collision)
    {
		collision_transform = _collision.transform;
		Transform body = _collision.transform;

		if (_collision && !_collision.isTrigger)
		{
			// Find rigidbody
			if (body.parent && !body.GetComponent<Rigidbody>())
			{
				if (body.root.GetComponent<Rigidbody>())
				{
					body = body.root;
				}
				else
				{
					if (body.parent.GetComponent<Rigidbody>())
					{
						body = body.parent;
					}
				}
			}

			// CONSTANT FORCE
			if (body.GetComponent<Rigidbody>())
			{
				// This is positive when the body's world centre of mass lies below the surface.
				float distance_y = transform.position.y - body.TransformPoint(body.GetComponent<Rigidbody>().centerOfMass).y;

				if (distance_y > 0)
				{
					// Inside water

					// Swim
					if (body.GetComponent<sc_man>() && body.GetComponent<sc_man>().doing != "swim")
					{
						body.GetComponent<sc_man>().Swim();
					}

					// Attract to center
					Vector3 center = (transform.position - body.position).normalized;
					if (body.GetComponent<Rigidbody>().velocity.magnitude < 1) body.GetComponent<Rigidbody>().AddForce(new Vector3(center.x, 0, center.z) * body.GetComponent<Rigidbody>().mass * 0.05f);

					// Antigravity
					if (distance_y > 0.8f)
					{
						// The multiplier is twice the downward speed, clamped to 1..10. Sinking at
						// 3 gives 6, and rising gives 1.
						body.GetComponent<Rigidbody>().AddForce(Vector3.up * force * body.GetComponent<Rigidbody>().mass * Mathf.Clamp(-body.GetComponent<Rigidbody>().velocity.y * 2, 1, 10));
					}
					else
					{
						body.GetComponent<Rigidbody>().AddForce(Vector3.up * (force - 0.5f) * body.GetComponent<Rigidbody>().mass * Mathf.Clamp(-body.GetComponent<Rigidbody>().velocity.y * 2, 1, 10));
					}

					// Stop fast motions
					if (body.GetComponent<Rigidbody>().velocity.magnitude > 5)
					{
						body.GetComponent<Rigidbody>().AddForce(-(body.GetComponent<Rigidbody>().velocity) * body.GetComponent<Rigidbody>().mass * 20);
					}
				}
			}
		}
    }
}
