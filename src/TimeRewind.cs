/*
 * Records snapshots of this object's transform, the camera, HP, movement speed and level time at a
 * fixed rate into a bounded buffer. On request it returns an older snapshot so callers can rewind
 * the player. Recording stops while paused or outside a level.
 */
using UnityEngine;
using System;
using UnityScript.Lang ; 
using Boo.Lang.Runtime ;
[System.Serializable]
public class Point{
	public Vector3 mPosition ;
	public Quaternion mRotation ;
	public Vector3 cameraPosition ;
	public Quaternion cameraRotation ;
	public float HP ;
	public float movSpeed ;
	/// <summary>
	/// The value of scene_game.TIME_TEMP when the snapshot was taken.
	/// </summary>
	public float timeTemp ;
	public Point ( Vector3 sPosition , Quaternion sRotation , Vector3 cPosition , Quaternion cRotation , float mHP , float speed , float time  ){
		mPosition = sPosition;
		mRotation = sRotation;
		cameraPosition = cPosition;
		cameraRotation = cRotation;
		HP = mHP;
		movSpeed = speed;
		timeTemp = time;
	}
}

[System.Serializable]
public class TimeRewind : MonoBehaviour {
	private UnityScript.Lang.Array ArrFIFO ;
	private int maxSize;
	public  int speedFrame;	
	private float tempTime;
	private bool isPause;
	private GameObject cam;
	private controller Controller;
	private Point mPoint;	
	public TimeRewind (){
		 speedFrame = 10;
	}
	public  void  Start (){					
		cam = GameObject.Find("Camera") ;
		Controller = ( controller ) (GameObject.Find("controller_transform").GetComponent(typeof( controller )));
		// At the default 10 samples per second, 300 samples hold about 30 seconds of history; once
		// the buffer is full, the oldest sample is dropped for each new one.
		maxSize = 30 * speedFrame;
		ArrFIFO = new UnityScript.Lang.Array () ; 				
		mPoint = new Point(transform.position, transform.rotation, cam.transform.position, cam.transform.rotation, settings.HP, Controller.movSpeed, scene_game.TIME_TEMP);
		ArrFIFO.Add(mPoint);		
		tempTime = Time.time + 1/(float)speedFrame;			    
	}
	public  void  FixedUpdate (){
		if(isPause || !scene_game.IN_LEVEL) return;		
		// Sampling compares Time.time inside FixedUpdate, so each sample lands on the first fixed
		// step at or after its 0.1 s mark rather than exactly on it.
		if(Time.time >= tempTime){
			if(ArrFIFO.length == maxSize) ArrFIFO.RemoveAt(0);
			mPoint = new Point(transform.position, transform.rotation, cam.transform.position, cam.transform.rotation, settings.HP, Controller.movSpeed, scene_game.TIME_TEMP);
			ArrFIFO.Add(mPoint);
			tempTime = Time.time + 1/(float)speedFrame;
		}			
	}	
	/// <summary>
	/// time counts samples back from the newest. With 50 samples and time 10, index 40 is returned
	/// and indices 40 to 49 are removed, so recording resumes from that point. With too little
	/// history, the oldest sample is returned and nothing is removed.
	/// </summary>
	public  Point  getState ( int time  ){		
		Point mPoint = null;		
		if(ArrFIFO.length - time > 0){
			mPoint = (Point)(ArrFIFO[ArrFIFO.length - time]);             			
			for(int i =0;i<time;i++) ArrFIFO.RemoveAt(ArrFIFO.length-1);
		}else{
			mPoint = (Point)(ArrFIFO[0]);             						
		}						
		return mPoint;
	}
	/// <summary>
	/// Clears the history and reseeds it with the current state, so getState still has at least one
	/// sample.
	/// </summary>
	public  void  resetState (){
		ArrFIFO.Clear();
		ArrFIFO.Add(new Point(transform.position, transform.rotation, cam.transform.position, cam.transform.rotation, settings.HP, Controller.movSpeed, scene_game.TIME_TEMP));
	}	
	public  void  setPause ( bool state  ){
		isPause = state;
	}
	public  bool  getPause (){
		return isPause;
	}		
}
