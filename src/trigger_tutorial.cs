using UnityEngine;

// A hint's trigger box on the tutorial's track: the bike reaching it tells scene_tutorial the
// hint's state (1..13); setState takes only the state that follows the current one.
[System.Serializable]
public class trigger_tutorial : MonoBehaviour
{
	public int state;

	/// <summary>
	/// Any collider counts here, not only the player, and this throws when no scene_tutorial
	/// exists.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		((scene_tutorial)FindObjectOfType(typeof(scene_tutorial))).setState(state);
	}
}
