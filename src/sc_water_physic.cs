using UnityEngine;

public class sc_water_physic : MonoBehaviour
{
	public float force = 1000;
	public float force_min = 2;
	public Transform collision_transform;
	public AudioClip sound_hit;
	public Transform[] particle_hit;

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
		Transform RigidBody = _collision.transform;

		if (_collision && !_collision.isTrigger)
		{
			// Find rigidbody
			if (RigidBody.parent && !RigidBody.GetComponent<Rigidbody>())
			{
				if (RigidBody.root.GetComponent<Rigidbody>())
				{
					RigidBody = RigidBody.root;
				}
				else
				{
					if (RigidBody.parent.GetComponent<Rigidbody>())
					{
						RigidBody = RigidBody.parent;
					}
				}
			}

			// Each entry adds the frame time. A splash needs more than 0.01 of it and resets it to
			// 0.
			timer += Time.deltaTime;
			
			// SHINE FX & SOUND
			if (RigidBody.GetComponent<Rigidbody>() && timer > 0.01f)
			{
				if (RigidBody.GetComponent<Rigidbody>().velocity.magnitude > 5)
				{
					timer = 0;
					
					int number = 0;
					float volume = 0.2f;
					
					if (RigidBody.GetComponent<Rigidbody>().mass > 500)
					{
						number = 2;
						volume = 2;
					}
					else if (RigidBody.GetComponent<Rigidbody>().mass > 50)
					{
						number = 1;
						volume = 1;
					}
					else
					{
						number = 0;
					}
				
					if (sound_hit) AudioSource.PlayClipAtPoint(sound_hit, RigidBody.position, volume);
				}
			}
		}
    }

	// TRIGGER

    void OnTriggerStay(Collider _collision)
    {
		collision_transform = _collision.transform;
		Transform RigidBody = _collision.transform;

		if (_collision && !_collision.isTrigger)
		{
			// Find rigidbody
			if (RigidBody.parent && !RigidBody.GetComponent<Rigidbody>())
			{
				if (RigidBody.root.GetComponent<Rigidbody>())
				{
					RigidBody = RigidBody.root;
				}
				else
				{
					if (RigidBody.parent.GetComponent<Rigidbody>())
					{
						RigidBody = RigidBody.parent;
					}
				}
			}

			// CONSTANT FORCE
			if (RigidBody.GetComponent<Rigidbody>())
			{
				float volume = 1;
				// Positive when the body's world-space centre of mass is below this object's
				// height, taken as the surface. Surface at y=10 and centre at y=9 gives 1, which
				// is over 0.8 and gets the full force.
				float distance_y = transform.transform.position.y - RigidBody.TransformPoint(RigidBody.GetComponent<Rigidbody>().centerOfMass).y;

				if (distance_y > 0)
				{
					// Inside water

					// Swim
					if (RigidBody.GetComponent(typeof(sc_man)) && (RigidBody.GetComponent(typeof(sc_man)) as sc_man).doing != "swim")
					{
						(RigidBody.GetComponent(typeof(sc_man)) as sc_man).Swim();

						if ((RigidBody.GetComponent(typeof(sc_man)) as sc_man).player) {sc_man player = RigidBody.GetComponent(typeof(sc_man)) as sc_man;}
					}

					// Attract to center
					Vector3 center = (transform.position - RigidBody.position).normalized;
					// The pull is horizontal and only applies to nearly still bodies.
					if (RigidBody.GetComponent<Rigidbody>().velocity.magnitude < 1) RigidBody.GetComponent<Rigidbody>().AddForce(new Vector3(center.x, 0, center.z) * RigidBody.GetComponent<Rigidbody>().mass * 0.05f);

					// Antigravity
					if (distance_y > 0.8f)
					{
						// Lift scales with mass. A body sinking at 3 gets a factor of 6, a rising
						// body gets 1, and the factor is capped at 10.
						RigidBody.GetComponent<Rigidbody>().AddForce(Vector3.up * force * RigidBody.GetComponent<Rigidbody>().mass * volume * Mathf.Clamp(-RigidBody.GetComponent<Rigidbody>().velocity.y * 2, 1, 10));
					}
					else
					{
						RigidBody.GetComponent<Rigidbody>().AddForce(Vector3.up * (force - 0.5f) * RigidBody.GetComponent<Rigidbody>().mass * volume * Mathf.Clamp(-RigidBody.GetComponent<Rigidbody>().velocity.y * 2, 1, 10));
					}

					// Stop fast motions
					if (RigidBody.GetComponent<Rigidbody>().velocity.magnitude > 5)
					{
						RigidBody.GetComponent<Rigidbody>().AddForce(-(RigidBody.GetComponent<Rigidbody>().velocity) * RigidBody.GetComponent<Rigidbody>().mass * 20);
					}
				}
			}
		}
    }
}
