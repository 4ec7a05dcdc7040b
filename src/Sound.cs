/*
 * Central audio component that other scripts reach by finding it: Awake binds ten named scene
 * AudioSources. Callers then route clips through separate channels: background and menu music, a
 * three-voice effects pool, a single-voice channel, a looping channel, the audioSourceDictor
 * channel, a ray channel and a button channel. Music volumes are scaled by settings.VOLUME_MUSIC
 * and effect volumes by settings.VOLUME_SOUND when a clip starts, so a changed setting affects
 * later plays or the sources the setVolume methods reset. Fades are coroutines, started by
 * playSoundFon or by a caller through StartCoroutine.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Sound : MonoBehaviour {
	private AudioSource audioFon;
	private AudioSource audioFonMenu;
	private AudioSource audioSource1;
	private AudioSource audioSource2;
	private AudioSource audioSource3;
	private AudioSource audioRay;
	private AudioSource audioButton;
	private AudioSource audioSourceOne;	
	private AudioSource audioSourceLoop;
	private AudioSource audioSourceDictor;
	//PUBLIC
	public AudioClip SoundFonMenu;
	public AudioClip[] SoundsFon;
	public AudioClip SoundButton1;
	public AudioClip SoundButton2;
	public AudioClip SoundButton3;
	public AudioClip SoundCoins1;
	public AudioClip SoundCoins2;
	public AudioClip SoundLevel_1;
	public AudioClip SoundLevel_2;
	public AudioClip SoundLevel_3;
	public AudioClip SoundLevel_4;
	public AudioClip SoundLevel_5;
	public AudioClip SoundDoorClose;
	public AudioClip SoundLevelC;
	public AudioClip SoundRay;
	/// <summary>
	/// Index into SoundsFon of the last background track picked, so that the next pick differs from
	/// it; it starts at 0.
	/// </summary>
	private int lastIndex;
	/// <summary>
	/// Each of the ten objects must exist in the scene with an AudioSource, otherwise
	/// GameObject.Find returns null and the GetComponent call throws. The ray, button and
	/// background sources ignore AudioListener.volume, so their loudness comes only from the
	/// volumes set on them here.
	/// </summary>
	public virtual void  Awake (){
		audioSource1 = (AudioSource)GameObject.Find("audio_source_1").GetComponent(typeof(AudioSource));
		audioSource2 = (AudioSource)GameObject.Find("audio_source_2").GetComponent(typeof(AudioSource));
		audioSource3 = (AudioSource)GameObject.Find("audio_source_3").GetComponent(typeof(AudioSource));
		audioRay = (AudioSource)GameObject.Find("audio_ray").GetComponent(typeof(AudioSource));
		audioButton = (AudioSource)GameObject.Find("audio_button").GetComponent(typeof(AudioSource));
		audioSourceOne = (AudioSource)GameObject.Find("audio_source_one").GetComponent(typeof(AudioSource));
		audioSourceLoop = (AudioSource)GameObject.Find("audio_source_loop").GetComponent(typeof(AudioSource));
		audioSourceDictor = (AudioSource)GameObject.Find("audio_dictor").GetComponent(typeof(AudioSource));
		audioFon = (AudioSource)GameObject.Find("audio_fon").GetComponent(typeof(AudioSource));
		audioFonMenu = (AudioSource)GameObject.Find("audio_fon_menu").GetComponent(typeof(AudioSource));
		audioRay.ignoreListenerVolume = true;
		audioButton.ignoreListenerVolume = true;
		audioFon.ignoreListenerVolume = true;	
	}
	/// <summary>
	/// fon 1 switches to menu music and fon 2 to a random gameplay track; any other value does
	/// nothing. The other music source is stopped first so the two never overlap, and the new one
	/// fades in from silence at 0.5 per second, about two seconds to full.
	/// </summary>
	public virtual void  playSoundFon ( int fon  ){
		if(fon == 1){
			if(audioFon.isPlaying) audioFon.Stop();	
			audioFonMenu.clip = SoundFonMenu;
			StartCoroutine(playAudioSourceFon(audioFonMenu, 1, 0.5f));
		}else if(fon == 2){
			if(audioFonMenu.isPlaying) audioFonMenu.Stop();	
			// Random.Range with ints excludes the upper bound. A repeat of the last track is
			// bumped to the next one: with four tracks and lastIndex 3, a roll of 3 becomes
			// (3+1)%4 = 0.
			int n = Random.Range(0,SoundsFon.Length);
			if(lastIndex == n) n = (n + 1) % SoundsFon.Length;
			lastIndex = n;
			audioFon.clip = SoundsFon[n];
			StartCoroutine(playAudioSourceFon(audioFon, 1, 0.5f));	
		}			
	}
	public virtual void  stopSoundFon (){	
		if(audioFon.isPlaying) audioFon.Stop();
		if(audioFonMenu.isPlaying) audioFonMenu.Stop();			
	}
	/// <summary>
	/// Switches to another random gameplay track at once, at the current volume and with no fade,
	/// using the same no-repeat rule as playSoundFon.
	/// </summary>
	public virtual void  playSoundNextFon (){		
		audioFon.Stop();
		int n = Random.Range(0,SoundsFon.Length);
		if(n == lastIndex) n = (n + 1) % SoundsFon.Length;
		lastIndex = n;
		audioFon.clip = SoundsFon[n];
		audioFon.Play();						
	}
	/// <summary>
	/// Cases 3 and 4 go to the single-voice channel, so rapid repeats are throttled, while the rest
	/// use the three-voice pool; coin sound 4 plays at half volume. Unknown numbers play nothing.
	/// </summary>
	public virtual void  playButtonSound ( int sound  ){
		switch(sound){
			case 1:								
				playNewSound(SoundButton1, 1, 1);
				break;
			case 2:					
				playNewSound(SoundButton2, 1, 1);
				break;
			case 3:				
				playNewSoundOne(SoundButton3, 1, 1);	
				break;
			case 4:				
				playNewSoundOne(SoundCoins1, 0.5f, 1);
				break;
			case 5:				
				playNewSound(SoundCoins2, 1, 1);
				break;
		}
	}
	/// <summary>
	/// All these sounds share one source, so a new one cuts off any still playing. 0 is the
	/// door-close sound, 1 to 5 the numbered level clips and 6 SoundLevelC.
	/// </summary>
	public virtual void  playLevelSound ( int sound  ){
		switch(sound){
			case 0:				
				playAudioSourceClip(audioSourceDictor, SoundDoorClose, 1, 1);							
				break;
			case 1:				
				playAudioSourceClip(audioSourceDictor, SoundLevel_1, 1, 1);				
				break;
			case 2:				
				playAudioSourceClip(audioSourceDictor, SoundLevel_2, 1, 1);				
				break;
			case 3:				
				playAudioSourceClip(audioSourceDictor, SoundLevel_3, 1, 1);				
				break;
			case 4:				
				playAudioSourceClip(audioSourceDictor, SoundLevel_4, 1, 1);				
				break;
			case 5:				
				playAudioSourceClip(audioSourceDictor, SoundLevel_5, 1, 1);				
				break;
			case 6:				
				playAudioSourceClip(audioSourceDictor, SoundLevelC, 1, 1);				
				break;
		}
	}
	public virtual void  setVolumeFonValue ( float volume  ){		
		audioFon.volume = volume * settings.VOLUME_MUSIC;				
	}	
	/// <summary>
	/// n is -1 to fade down or +1 to fade up; multiplying both sides of the comparison by n lets
	/// one loop condition serve both directions. Dividing by Time.timeScale keeps the rate in real
	/// seconds when the game is slowed. For example, going from 0.2 up to 0.8 at speed 0.3 with
	/// music at 1 takes about two seconds, and the last line snaps off any overshoot.
	/// </summary>
	public virtual IEnumerator  setVolumeFon ( float volume , float speed  ){	       
		int n = audioFon.volume >= volume ? -1 : 1;
		while(n*audioFon.volume < n*volume*settings.VOLUME_MUSIC){            
			audioFon.volume += n*speed * Time.deltaTime / Time.timeScale;
			yield return null;		
		}  	       
		audioFon.volume = volume * settings.VOLUME_MUSIC;
	}
	/// <summary>
	/// Lowers the volume by speed per real second and stops the source once it reaches zero; it
	/// only runs when started with StartCoroutine.
	/// </summary>
	public virtual IEnumerator  stopAudioSourceFon ( AudioSource audioSource , float speed  ){		
		while(audioSource.volume > 0){			
			audioSource.volume -= speed  * (Time.deltaTime / Time.timeScale);
			yield return null;
		}
		audioSource.Stop();						
	}
	public virtual IEnumerator  playAudioSourceFon ( AudioSource audioSource , float volume , float speed  ){
		audioSource.volume = 0;
		audioSource.Play();
		audioSource.volume = 0;
		float d = 0;
		// The loop checks whether the next step would pass the target before taking it, so d never
		// exceeds volume, and the line after the loop sets the exact target. d tracks the unscaled
		// level and is multiplied by the music setting each frame.
		while(d + speed *  (Time.deltaTime / Time.timeScale) <= volume){              
			 d += speed  * (Time.deltaTime / Time.timeScale);
			audioSource.volume = d * settings.VOLUME_MUSIC; 
			yield return null;       
		}            
		audioSource.volume = volume * settings.VOLUME_MUSIC;		       
	}
	public virtual IEnumerator  stopAudioSource ( AudioSource audioSource , float speed  ){		
		while(audioSource.volume > 0){
			audioSource.volume -= speed  * (Time.deltaTime / Time.timeScale);
			yield return null;
		}
		audioSource.Stop();						
	}
	/// <summary>
	/// Unlike the music fade, the target here is scaled by the sound-effects setting.
	/// </summary>
	public virtual IEnumerator  playAudioSource ( AudioSource audioSource , float volume , float speed  ){
		audioSource.volume = 0;
		audioSource.Play();		
		while(audioSource.volume < volume * settings.VOLUME_SOUND){			
			audioSource.volume += speed * Time.deltaTime / Time.timeScale;
			yield return null;
		}			
		audioSource.volume = volume * settings.VOLUME_SOUND;	       
	}		
	/// <summary>
	/// Starts the clip at once at the scaled volume; there is no fade.
	/// </summary>
	public virtual void  playAudioSourceClip ( AudioSource audioSource , AudioClip sound , float volume , float speed  ){
		audioSource.clip = sound;	
		audioSource.volume = volume * settings.VOLUME_SOUND;
		audioSource.Play();		           
	}
	/// <summary>
	/// A negative pitch plays the clip backwards, so playback is moved to the clip's end and runs
	/// toward its start.
	/// </summary>
	public virtual void  playLoopedSound ( AudioClip sound , float volume , float pitch  ){
		audioSourceLoop.loop = true;
		audioSourceLoop.clip = sound;
		audioSourceLoop.volume = volume * settings.VOLUME_SOUND;
		if (pitch < 0) audioSourceLoop.time = audioSourceLoop.clip.length;
		audioSourceLoop.pitch = pitch;
		audioSourceLoop.Play();
	}
	public virtual void  stopLoopedSound (){
		audioSourceLoop.Stop();
	}
	/// <summary>
	/// Nothing plays while effects are muted. The first idle source of the three-voice pool takes
	/// the clip; when all are busy, the one furthest into its clip is stopped and reused. For
	/// example, with times 0.3, 1.2 and 0.8, source 2 is reused; on ties the final branch picks
	/// source 3.
	/// </summary>
	public virtual void  playNewSound ( AudioClip sound , float volume , float pitch  ){
		if(settings.VOLUME_SOUND == 0) return;		
		if(!audioSource1.isPlaying){						
			audioSource1.clip = sound;
			audioSource1.volume = volume * settings.VOLUME_SOUND;
			if (pitch < 0) audioSource1.time = audioSource1.clip.length;
            audioSource1.pitch = pitch;
			audioSource1.Play();
		}else if(!audioSource2.isPlaying){			
			audioSource2.clip = sound;
			audioSource2.volume = volume * settings.VOLUME_SOUND;
			if (pitch < 0) audioSource2.time = audioSource2.clip.length;
            audioSource2.pitch = pitch;
			audioSource2.Play();
		}else if(!audioSource3.isPlaying){			
			audioSource3.clip = sound;
			audioSource3.volume = volume * settings.VOLUME_SOUND;
			if (pitch < 0) audioSource3.time = audioSource3.clip.length;
            audioSource3.pitch = pitch;
			audioSource3.Play();
		}else if(audioSource1.time > audioSource2.time && audioSource1.time > audioSource3.time){			
			audioSource1.Stop();  
			audioSource1.clip = sound;
			audioSource1.volume = volume * settings.VOLUME_SOUND;			
			if (pitch < 0) audioSource1.time = audioSource1.clip.length;
            audioSource1.pitch = pitch;
			audioSource1.Play();
		}else if(audioSource2.time > audioSource1.time && audioSource2.time > audioSource3.time){			
			audioSource2.Stop();  
			audioSource2.clip = sound;
			audioSource2.volume = volume * settings.VOLUME_SOUND;
			if (pitch < 0) audioSource2.time = audioSource2.clip.length;
            audioSource2.pitch = pitch;
			audioSource2.Play();
		}else{			
			audioSource3.Stop();  
			audioSource3.clip = sound;
			audioSource3.volume = volume * settings.VOLUME_SOUND;
			if (pitch < 0) audioSource3.time = audioSource3.clip.length;
            audioSource3.pitch = pitch;
			audioSource3.Play();
		}				
	}
	/// <summary>
	/// A new clip replaces the current one only when the channel is idle or at least 60% of the
	/// current clip has played; otherwise the request is dropped. With a 2 second clip, a request
	/// at 1.3 s (past 1.2) restarts it and one at 1.0 s is ignored. The idle check comes first, so
	/// the clip length is read only while something plays.
	/// </summary>
	public virtual void  playNewSoundOne ( AudioClip sound , float volume , float pitch  ){
		if(!audioSourceOne.isPlaying || audioSourceOne.time >= audioSourceOne.clip.length * 0.6f){
			audioSourceOne.Stop();
			audioSourceOne.clip = sound;
			audioSourceOne.volume = volume * settings.VOLUME_SOUND;
			if (pitch < 0) audioSourceOne.time = audioSourceOne.clip.length;
            audioSourceOne.pitch = pitch;
			audioSourceOne.Play();
		}					
	}	
	public virtual void  playButton (){
		audioButton.clip = SoundButton1;
		audioButton.volume = 1 * settings.VOLUME_SOUND;
		audioButton.Play();		
	}
	public virtual void  playRaySound (){
		audioRay.clip = SoundRay;
		audioRay.volume = 0.5f * settings.VOLUME_SOUND;
		audioRay.Play();				
	}
	public virtual void  stopRaySound (){
		audioRay.Stop();			
	}	
	/// <summary>
	/// Calls Handheld.Vibrate every frame until time seconds of scaled game time pass, and only
	/// when vibration is on in settings. It quits early when timeScale is 0, because Time.time then
	/// stops advancing and the loop would never end.
	/// </summary>
	public virtual IEnumerator  playVibro ( float time  ){
		if(settings.VIBRO_ON){
			float timeStop = Time.time + time;			
			while(Time.time < timeStop){				
				if(Time.timeScale == 0) yield break;
				Handheld.Vibrate();
				yield return null;					       			
			}
		}
	}		
	/// <summary>
	/// Sets the menu music source directly to the music setting.
	/// </summary>
	public virtual void  setVolumeMusic (){
		audioFonMenu.volume = settings.VOLUME_MUSIC;
	}
	/// <summary>
	/// Resets the three pool voices to the effects setting.
	/// </summary>
	public virtual void  setVolumeSound (){
		audioSource1.volume = settings.VOLUME_SOUND;
		audioSource2.volume = settings.VOLUME_SOUND;
		audioSource3.volume = settings.VOLUME_SOUND;
	}
	public virtual void  setMusicOff (){
		if(settings.VOLUME_MUSIC == 0){			
	 		audioFonMenu.Stop();
	 		audioFon.Stop();
		}		 				
	}
	public virtual void  setMusicOn (){
		if(settings.VOLUME_MUSIC == 0){			
	 		audioFonMenu.Play();
	 		audioFon.Play();
		}		 				
	}
}
