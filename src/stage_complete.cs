using UnityEngine;

// A stage's trigger on the track (a child of scene_game.targetStage): when the bike enters it,
// its level starts (scene_game reads INDEX_LEVEL_TEMP and runs the level's time while IN_LEVEL).
// setRestart makes it ready again when the race starts over.
[System.Serializable]
public class stage_complete : MonoBehaviour
{
	public int level;

	private bool complete;

	public virtual void OnTriggerEnter(Collider myCollision)
	{
		if (myCollision.gameObject.CompareTag("player") && !complete)
		{
			// complete stops a second entry from starting the level again until setRestart clears
			// it.
			complete = true;
			scene_game.INDEX_LEVEL_TEMP = level;
			scene_game.IN_LEVEL = true;
		}
	}

	public virtual void setRestart()
	{
		complete = false;
	}
}
