/*
 * A touch-driven volume slider whose segments are the MeshColliders among this object's children,
 * in the order GetComponentsInChildren returns them. Each frame Update first pushes valueVolume
 * into the sound or music setting, chosen by the sound flag, and moves the ControllerS texture to
 * match. It then raycasts every touch against the segments and lights or clears segments to follow
 * the finger. SetState must run after Start to load a starting volume.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class SoundController : MonoBehaviour {
	public Camera cam;
	public GameObject ControllerS;
	private MeshCollider ZoneCollider;
	private Component[] childComponents;		
	private bool[] shouldLatchFinger;
	private int lastFingerId =  -1;
	private int nCount =  -1;
	private int nCountTemp =  -1;
	private bool[] state;
	private Ray ray;
	private RaycastHit hit;
	private float valueVolume;
	public bool sound = false;
	private Sound mSound;
	public virtual void  Start (){	
		mSound = FindObjectOfType(typeof(Sound)) as Sound;
		childComponents = GetComponentsInChildren(typeof(MeshCollider));		
		shouldLatchFinger = new bool[childComponents.Length];		
		state = new bool[childComponents.Length];		
	}
	public virtual void  LatchedFinger ( int fingerId  ){
		if(lastFingerId == fingerId) lastFingerId = -1;		
	}
	/// <summary>
	/// Lights segments 0 up to 1 + volume*17: volume 0.5 gives n = 9.5, so indices 0 through 9 are
	/// lit. Resetting nCount to -1 lets the next touch count as a move.
	/// </summary>
	public virtual void  SetState ( float volume  ){
		int i = 0;
		for(;i < childComponents.Length;i++) state[i] = false;
		float n = 1 + volume * 17;
		for(i = 0;i < n;i++) state[i] = true;				
		valueVolume = volume;
		ControllerS.renderer.material.mainTextureOffset = new Vector2(0, 0 + valueVolume * 0.5f);
		nCount =  -1;
		nCountTemp =  -1;	
	}
	public virtual void  Update (){
		// Changing the effects volume plays the coin sound as feedback and sets SOUND_ON to
		// whether the volume is above zero.
		if(sound && settings.VOLUME_SOUND != valueVolume){
			settings.VOLUME_SOUND = valueVolume;
			mSound.playButtonSound(4);
			ControllerS.renderer.material.mainTextureOffset = new Vector2(0, 0 + settings.VOLUME_SOUND * 0.5f);
			if(settings.VOLUME_SOUND > 0) settings.SOUND_ON = true;
			else settings.SOUND_ON = false;						
		}else if(!sound && settings.VOLUME_MUSIC != valueVolume){			
			settings.VOLUME_MUSIC = valueVolume;	
			ControllerS.renderer.material.mainTextureOffset = new Vector2(0, 0 + settings.VOLUME_MUSIC * 0.5f);
			if(settings.VOLUME_MUSIC > 0) settings.MUSIC_ON = true;
			else settings.MUSIC_ON = false;				
		}			
		var touchCount = Input.touchCount;
		for(var j =  0;j < touchCount;j++){
			var touch = Input.GetTouch(j);
			int i = 0;
			for(;i < childComponents.Length;i++) shouldLatchFinger[i] = false;
			ray = cam.ScreenPointToRay(touch.position);
			for(i = 0;i < childComponents.Length;i++){
					ZoneCollider = (MeshCollider) childComponents[i];
					// The last segment hit within 30 units wins; a touch that hits nothing leaves
					// nCountTemp unchanged.
					if(ZoneCollider.Raycast(ray, out hit, 30)){
							shouldLatchFinger[i] = true;
							nCountTemp = i;	
					}
			}	
			if(nCount != nCountTemp){
				// A move up must land on an unlit segment fewer than 10 steps away, and a move
				// down on a lit one, so a finger cannot jump the level across the slider. The
				// volume comes from the digits after the first 25 characters of the segment's
				// name: a suffix of 10 gives (10-1)/17 ≈ 0.53. The early returns leave the rest of
				// Update, including this touch's nCount update.
				if(!state[nCountTemp] && nCountTemp > nCount && nCountTemp - nCount < 10){
					if(valueVolume == 0 && nCountTemp > 15) return;
					for (i =0;i<=nCountTemp;i++) state[i] = true;                                      
					ZoneCollider = (MeshCollider) childComponents[nCountTemp];					
					valueVolume = (UnityBuiltins.parseInt(ZoneCollider.name.Substring(25)) - 1) / 17f;					
				}else if(state[nCountTemp] && nCountTemp < nCount && nCount - nCountTemp < 10){
					if(valueVolume == 1 && nCountTemp < 3) return;
					for (i = childComponents.Length-1;i>=nCountTemp;i--) state[i] = false;
					ZoneCollider = (MeshCollider) childComponents[nCountTemp];              		
					valueVolume = (UnityBuiltins.parseInt(ZoneCollider.name.Substring(25)) - 1) / 17f;							
				}
				nCount = nCountTemp;				
			}
		}		
	}
}
