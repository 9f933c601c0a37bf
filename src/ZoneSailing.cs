/*
 * Trigger zone that offers a sail button to a player on foot while the TraderHotdogs object stays
 * near its starting spot. On entry it passes the zone's cost and cop flag to the player's script
 * and shows the button; on exit it clears the cost and hides the button.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoneSailing : MonoBehaviour
{
	public Button ButtonSail;
	public GameObject TraderHotdogs;
	public int CostZone;
	public bool CorruptCop;

    /// <summary>
    /// Position of TraderHotdogs cached in Start; OnTriggerEnter compares the trader's current
    /// position against it.
    /// </summary>
    Vector3 positionTraderHotdogs;
    Vector3 plusPositionTraderHotdogs, minusPositionTraderHotdogs;

    public void Start()
	{
		positionTraderHotdogs = TraderHotdogs.transform.position;
	}
	public void Update ()
	{
	}
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject!=TraderHotdogs){
            // Passes only while the trader is within 1 unit of its start on both x and z, bounds
            // inclusive: with a start x of 10, an x of 11 passes and 11.5 blocks.
            if ((!(TraderHotdogs.transform.position.x > (positionTraderHotdogs.x + 1))) && (!(TraderHotdogs.transform.position.z > (positionTraderHotdogs.z + 1)))
                && (!(TraderHotdogs.transform.position.x < (positionTraderHotdogs.x - 1))) && (!(TraderHotdogs.transform.position.z < (positionTraderHotdogs.z - 1))))
            {
                sc_man man = (sc_man)other.GetComponent(typeof(sc_man));
                // Only a player character with no vehicle receives the zone's values.
                if (man && man.player && man.vehicle == null)
                {
                    man.player_sc.CostZone = CostZone;
                    man.player_sc.CorruptCop = CorruptCop;
                    if (ButtonSail) ButtonSail.gameObject.SetActive(true);
                }
            }
		}
	}
	public void OnTriggerExit (Collider other)
	{
		sc_man man = (sc_man)other.GetComponent(typeof(sc_man));
		if (man && man.player)
		{
			// CorruptCop keeps the value set on entry; only the cost is cleared.
			man.player_sc.CostZone = 0;
			if (ButtonSail) ButtonSail.gameObject.SetActive(false);
		}
	}
}
