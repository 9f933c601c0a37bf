using System;
using UnityEngine;

/// <summary>Keeps one car from the prefab car at its place while it is switched on.</summary>
[Serializable]
public class sc_car_spawner : MonoBehaviour
{
	public Transform car;
	Transform current_car;

	public virtual void Update()
	{
		if (!current_car) current_car = (Transform)Instantiate(car, transform.position, transform.rotation);
	}
	public virtual void DestroyCurrentCar()
	{
		if (current_car) Destroy(current_car.gameObject);
	}
}
