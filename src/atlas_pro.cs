using UnityEngine;

// Marks the atlas sprite of the camera view button ("gmView"); the cameras only look it up.
[System.Serializable]
public class atlas_pro : MonoBehaviour
{
}
