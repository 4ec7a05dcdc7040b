/*
 * Tutorial counterpart of the rewind recorder. Ten times a second it stores the transform, camera,
 * HP from controller_value_tutorial on this object and movement speed into a bounded buffer, and
 * it returns an older sample on request. Only its own pause flag stops recording.
 */
using UnityEngine;
using UnityScript.Lang ; 
using Boo.Lang.Runtime ;
[System.Serializable]
public class tPoint{
	public Vector3 mPosition ;
	public Quaternion mRotation ;
	public Vector3 cameraPosition ;
	public Quaternion cameraRotation ;
	public float HP ;
	public float movSpeed ;
	public tPoint ( Vector3 sPosition , Quaternion sRotation , Vector3 cPosition , Quaternion cRotation , float mHP , float speed  ){
		mPosition = sPosition;
		mRotation = sRotation;
		cameraPosition = cPosition;
		cameraRotation = cRotation;
		HP = mHP;
		movSpeed = speed;
	}
}
[System.Serializable]
public class TimeRewind_tutorial : MonoBehaviour {
	private UnityScript.Lang.Array ArrFIFO ;
	private int maxSize;
	public  int speedFrame;	
	private float tempTime;
	private bool isPause;
	private GameObject cam;
	private controller_tutorial Controller;
	private controller_value_tutorial ControllerValue;
	private tPoint mPoint;	
	public TimeRewind_tutorial (){
		 speedFrame = 10;
	}
	public  void  Start (){					
		cam = GameObject.Find("Camera") ;
		Controller = ( controller_tutorial ) GameObject.Find("controller_transform").GetComponent(typeof( controller_tutorial ));
		ControllerValue = ( controller_value_tutorial ) GetComponent(typeof( controller_value_tutorial ));
		maxSize = 30 * speedFrame;
		ArrFIFO = new UnityScript.Lang.Array () ; 
		// The buffer starts full of copies of the starting state, so an early rewind returns the
		// start position instead of running short of samples.
		for(int i = 0;i < maxSize;i++){
			mPoint = new tPoint(transform.position, transform.rotation, cam.transform.position, cam.transform.rotation, ControllerValue.HP, Controller.movSpeed);
			ArrFIFO.Add(mPoint);
		}
		tempTime = Time.time + 1/(float)speedFrame;			    
	}
	public  void  FixedUpdate (){
		if(isPause) return;		
		if(Time.time >= tempTime){			
			if(ArrFIFO.length == maxSize) ArrFIFO.RemoveAt(0);
			mPoint = new tPoint(transform.position, transform.rotation, cam.transform.position, cam.transform.rotation, ControllerValue.HP, Controller.movSpeed);
			ArrFIFO.Add(mPoint);
			tempTime = Time.time + 1/(float)speedFrame;
		}			
	}	
	/// <summary>
	/// Returns the sample time steps back and drops it along with everything newer: with the full
	/// 300 and time 10, it returns index 290 and leaves 290 samples. When time is not less than the
	/// buffer length, the oldest sample comes back and nothing is removed.
	/// </summary>
	public  tPoint  getState ( int time  ){		
		tPoint mPoint = null;		
		if(ArrFIFO.length - time > 0){
			mPoint = (tPoint)(ArrFIFO[ArrFIFO.length - time]);             			
			for(int i =0;i<time;i++) ArrFIFO.RemoveAt(ArrFIFO.length-1);
		}else{
			mPoint = (tPoint)(ArrFIFO[0]);             						
		}						
		return mPoint;
	}
	public  void  setPause ( bool state  ){
		isPause = state;
	}
	public  bool  getPause (){
		return isPause;
	}		
}
