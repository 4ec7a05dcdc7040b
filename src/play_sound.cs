/*
 * Plays a sound when an object tagged "player" enters this trigger. It shares three scene-wide
 * audio sources, looked up by name in Start, so that overlapping hits can sound at once. Each hit
 * takes the first idle source. When all three are busy, the one furthest into its clip is stopped
 * and reused. A negative pitch plays the clip backwards from its end.
 */
using UnityEngine;
using System;

[System.Serializable]
public class play_sound : MonoBehaviour {
    public AudioClip sound;
    public float volume = 1f;
    public float pitch = 1f;
    /// <summary>
    /// Found by GameObject name in Start and shared by every play_sound in the scene. They must
    /// exist before Start runs, or the lookup fails.
    /// </summary>
    private AudioSource audioSource1;
    private AudioSource audioSource2;
    private AudioSource audioSource3;

    public virtual void Start () {
        this.audioSource1 = (AudioSource)GameObject.Find ("audio_source_1").GetComponent (typeof(AudioSource));
        this.audioSource2 = (AudioSource)GameObject.Find ("audio_source_2").GetComponent (typeof(AudioSource));
        this.audioSource3 = (AudioSource)GameObject.Find ("audio_source_3").GetComponent (typeof(AudioSource));
    }

    /// <summary>
    /// The braceless if covers the whole else-if chain below, so nothing plays for any other tag.
    /// </summary>
    public virtual void OnTriggerEnter (Collider myCollision) {
        if (myCollision.gameObject.tag == "player") 
            if (!this.audioSource1.isPlaying) {
                this.audioSource1.clip = this.sound;
                this.audioSource1.volume = this.volume;
                // With a non-negative pitch the source starts from the clip's beginning. A
                // negative pitch plays backwards, so playback is started at the clip's end.
                if (pitch >= 0) {
                    ;
                } else {
                    this.audioSource1.time = this.audioSource1.clip.length;
                }
                this.audioSource1.pitch = this.pitch;
                this.audioSource1.Play ();
            } else if (!this.audioSource2.isPlaying) {
                this.audioSource2.clip = this.sound;
                this.audioSource2.volume = this.volume;
                if (pitch >= 0) {
                    ;
                } else {
                    this.audioSource2.time = this.audioSource2.clip.length;
                }
                this.audioSource2.pitch = this.pitch;
                this.audioSource2.Play ();
            } else if (!this.audioSource3.isPlaying) {
                this.audioSource3.clip = this.sound;
                this.audioSource3.volume = this.volume;
                if (pitch >= 0) {
                    ;
                } else {
                    this.audioSource3.time = this.audioSource3.clip.length;
                }
                this.audioSource3.pitch = this.pitch;
                this.audioSource3.Play ();
            } else if (this.audioSource1.time > this.audioSource2.time && this.audioSource1.time > this.audioSource3.time) {
                this.audioSource1.Stop ();
                this.audioSource1.clip = this.sound;
                this.audioSource1.volume = this.volume;
                if (pitch >= 0) {
                    ;
                } else {
                    this.audioSource1.time = this.audioSource1.clip.length;
                }
                this.audioSource1.pitch = this.pitch;
                this.audioSource1.Play ();
            } else if (this.audioSource2.time > this.audioSource1.time && this.audioSource2.time > this.audioSource3.time) {
                this.audioSource2.Stop ();
                this.audioSource2.clip = this.sound;
                this.audioSource2.volume = this.volume;
                if (pitch >= 0) {
                    ;
                } else {
                    this.audioSource2.time = this.audioSource2.clip.length;
                }
                this.audioSource2.pitch = this.pitch;
                this.audioSource2.Play ();
            } else {
                this.audioSource3.Stop ();
                this.audioSource3.clip = this.sound;
                this.audioSource3.volume = this.volume;
                if (pitch >= 0) {
                    ;
                } else {
                    this.audioSource3.time = this.audioSource3.clip.length;
                }
                this.audioSource3.pitch = this.pitch;
                this.audioSource3.Play ();
            }
    }
}
