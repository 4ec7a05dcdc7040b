using UnityEngine;

// A bar of the HUD and of the garage. Its texture is the full bar on the left half and the empty
// bar on the right half, and the material shows half of it: SetTexture slides the shown half,
// 0 = full .. 50 = empty (hundredths of the texture).
[System.Serializable]
public class atlas_set : MonoBehaviour
{
	public virtual void SetTexture(float offset)
	{
		// Dividing by 100 gives UV units, so 25 becomes 0.25, a half-full bar.
		renderer.material.mainTextureOffset = new Vector2(offset / 100, 0);
	}
}
