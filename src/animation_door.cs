/*
 * Drives a level's door when the current level index equals the number after the first ten
 * characters of the root object's name, minus one. The animation is first loaded paused with the
 * collider off. It then plays once with the collider on when level time drops to 2 or below, and
 * the sound plays once 1.7 seconds into it. Three flags make each step happen only once.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class animation_door : MonoBehaviour {
	public AnimationClip anima;
	private AudioSource audioSource;
	public AudioClip sound;
	public float volume = 1;
	private bool close;
	private bool play;
	private bool start;
	public virtual void  Start (){
		audioSource = (AudioSource)GameObject.Find("audio_doorclose").GetComponent(typeof(AudioSource));
		animation.AddClip(anima, "anim");		
		animation["anim"].wrapMode = WrapMode.Once;
	}
	public virtual void  Update (){
		if(scene_game.INDEX_LEVEL == UnityBuiltins.parseInt(transform.root.name.Substring(10)) - 1){
			if(!start){
				start = true;
				collider.enabled = false;
				animation["anim"].speed = 0;
				animation.Play("anim");
			}
			if(scene_game.TIME_TEMP <= 2 && !close) {
				close =true;
				collider.enabled = true;			
				animation["anim"].speed = 1;
				animation.Play("anim");
				}
			if(animation["anim"].time >= 1.7f && sound != null && !play){
				play = true;
				audioSource.clip = sound;
				audioSource.volume = volume;
				audioSource.loop = false;
				audioSource.Play();
			}
		}		
	}
}
