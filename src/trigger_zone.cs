using UnityEngine;

// The track's zones. On "_zones": Zones holds the pieces of the track (zone_N), Triggers their triggers
// (triggers_N: a box over the zone, which scene_game reads when time is rewound, and under it the zone's
// trigger objects). Only the zone the bike is in and the next one are active. Awake registers them with
// scene_game before its Start. On the box at the start of each zone (a child of triggers_N): the bike
// entering it makes zone N the TRIGGER_ZONE (N - 1), opens zone N + 1 and closes zone N - 1.
[System.Serializable]
public class trigger_zone : MonoBehaviour
{
	public GameObject Zones;
	public GameObject Triggers;

	public virtual void Awake()
	{
		if (Zones != null)
			((scene_game)FindObjectOfType(typeof(scene_game))).setTriggerZone(Zones, Triggers, Zones.transform.childCount);
	}

	public virtual void OnTriggerEnter(Collider myCollision)
	{
		if (!myCollision.gameObject.CompareTag("player")) return;
		// The parent is named triggers_N, and Substring(9) drops "triggers_", so triggers_12 gives
		// 12.
		int n = int.Parse(transform.parent.name.Substring(9));
		scene_game.TRIGGER_ZONE = n - 1;
		trigger_zone zones = (trigger_zone)transform.root.GetComponent(typeof(trigger_zone));
		zones.setZone(n + 1, true);
		zones.setZone(n - 1, false);
	}

	public virtual void setZone(int n, bool open)
	{
		Transform zone = Zones.transform.Find("zone_" + n);
		Transform trigger = Triggers.transform.Find("triggers_" + n);
		// A zone number past either end finds nothing and changes nothing.
		if (zone == null) return;
		zone.gameObject.SetActiveRecursively(open);
		trigger.gameObject.SetActiveRecursively(open);
		// The box over the zone stays off after opening; only its children become active.
		trigger.gameObject.active = false;
	}
}
