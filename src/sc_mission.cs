using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One mission ("Mission_N" under sc_missions): its steps are the objects in event, shown one at
/// a time.
/// </summary>
[Serializable]
public class sc_mission : MonoBehaviour
{
	public List<Transform> @event = new List<Transform>();

	public virtual void SetEvent(int _num)
	{
		for (int i = 0; i < @event.Count; i++) @event[i].gameObject.SetActive(i == _num);
	}
	public virtual void ClearEvents()
	{
		SetEvent(-1);
	}
	/// <summary>Ends the running mission without a result and starts it again.</summary>
	public virtual void HotRestart()
	{
		sc_missions missions = (sc_missions)transform.parent.GetComponent(typeof(sc_missions));
		missions.MissionComplate(false, 0, false, true);
		missions.ActivateMission();
	}
}
