/*
 * Registers this boat waypoint in the shared sc_patches point list and links it to its neighbours.
 * AddPoint sets the point's index to its list position, and FindPoint is delayed past it so that
 * neighbours' indices are normally set before they are read.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_boat_point : MonoBehaviour
{
	public Transform[] near_point;
	public ClassPointCar point;

	sc_patches script_path;

	public void Start()
	{
		script_path = (sc_patches)GameObject.Find("Game").GetComponent(typeof(sc_patches));
		Invoke("AddPoint", 0.005f);
		Invoke("FindPoint", 0.01f);
	}
	public void OnDrawGizmos ()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, 10);
	}
	public void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.green;
		if (near_point != null && near_point.Length > 0)
		{
			foreach(Transform point in near_point)
			{
				if (point) {Gizmos.DrawLine(point.position, transform.position);}
			}
		}
	}
	public void AddPoint ()
	{
		point._position = transform.position;
		point._rotation = transform.eulerAngles;
		point.boat = true;
		point.index = script_path.point_car.Count;
		script_path.point_car.Add(point);
	}
	public void FindPoint ()
	{
		foreach(Transform point in near_point)
		{
			// Each neighbour must carry sc_boat_point; its index is appended to this point's entry
			// in the shared list.
			if (point) script_path.point_car[this.point.index].near_point.Add( ((sc_boat_point)point.GetComponent(typeof(sc_boat_point))).point.index);
		}
	}
}
