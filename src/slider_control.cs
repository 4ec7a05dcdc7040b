/*
 * Drives a four-step handling slider. The steps shown match settings.HANDLING_MAX, a marker sits
 * at the step given by settings.HANDLING, and clicking an unlocked step selects it and copies that
 * tier's turning values into settings. Start draws the first state and caches HANDLING_MAX. Update
 * redraws and clamps HANDLING whenever the cached value differs from the shared one, then handles
 * clicks while no popup is open.
 */
using UnityEngine;

public class slider_control : MonoBehaviour {
	
	
	public GameObject Slider_00;
	public GameObject Slider_01;
	public GameObject Slider_02;
	public GameObject Slider_03;
	public GameObject Point;
	
	/// <summary>
	/// Local x position of the marker for handling levels 0 to 3, indexed by settings.HANDLING.
	/// </summary>
	private float[] PointPosition ;
	
	public Camera cam;
	private Ray ray;
	private RaycastHit hit; 
	
	/// <summary>
	/// Last HANDLING_MAX drawn; a mismatch in Update means another script changed the unlock level.
	/// </summary>
	private int tempHANDLING_MAX;
	
	private Sound mSound;
		
	
	public slider_control(){
		PointPosition = new float[4] {-0.305f, -0.102f, 0.1f, 0.304f};
	}
	
	public void Start () {
		// Found once here; the click handlers use it to play button sound 3.
		mSound = GameObject.FindObjectOfType(typeof(Sound)) as Sound;
		
		// Slider_00 is never touched; only steps 1 to 3 are shown or hidden according to the
		// unlock level.
		switch (settings.HANDLING_MAX){
			case 0:
				Slider_01.renderer.enabled = false;
				Slider_02.renderer.enabled = false;
				Slider_03.renderer.enabled = false;
			break;
			
			case 1:
				Slider_01.renderer.enabled = true;
				Slider_02.renderer.enabled = false;
				Slider_03.renderer.enabled = false;
			break;
			
			case 2:
				Slider_01.renderer.enabled = true;
				Slider_02.renderer.enabled = true;		
				Slider_03.renderer.enabled = false;
			break;
			
			case 3:
				Slider_01.renderer.enabled = true;
				Slider_02.renderer.enabled = true;
				Slider_03.renderer.enabled = true;
			break;
		}
			
		Point.transform.localPosition = new Vector3(PointPosition[settings.HANDLING], this.Point.transform.localPosition.y, this.Point.transform.localPosition.z);
		
		tempHANDLING_MAX = settings.HANDLING_MAX;
	}
	
	public void Update () {
		
		
		// When the unlock level moves, HANDLING is clamped to it. At HANDLING 3, a drop to level 1
		// sets HANDLING to 1 and moves the marker to x -0.102.
		if(tempHANDLING_MAX != settings.HANDLING_MAX){
			switch (settings.HANDLING_MAX){
				case 0:
					Slider_01.renderer.enabled = false;
					Slider_02.renderer.enabled = false;
					Slider_03.renderer.enabled = false;
					settings.HANDLING = 0;
				break;
				
				case 1:
					Slider_01.renderer.enabled = true;
					Slider_02.renderer.enabled = false;
					Slider_03.renderer.enabled = false;
					if(settings.HANDLING>1)settings.HANDLING=1;
				break;
				
				case 2:
					Slider_01.renderer.enabled = true;
					Slider_02.renderer.enabled = true;		
					Slider_03.renderer.enabled = false;
					if(settings.HANDLING>2)settings.HANDLING=2;
				break;
				
				case 3:
					Slider_01.renderer.enabled = true;
					Slider_02.renderer.enabled = true;
					Slider_03.renderer.enabled = true;
				break;
			}
			
			Point.transform.localPosition = new Vector3(PointPosition[settings.HANDLING], this.Point.transform.localPosition.y, this.Point.transform.localPosition.z);
			
			tempHANDLING_MAX = settings.HANDLING_MAX;
		}
	
		// Each step is tested on its own. A step is chosen only if the ray hits its collider
		// within 30 units, the step is unlocked, and it differs from the current level, so
		// clicking the active step again plays no sound. Choosing step 2 sets MAX_SPEED_R to 14
		// and DELTA_SPEED_R to 34; nothing is saved here.
		if(Input.GetMouseButtonDown(0) && settings.IS_POPUP==false){
			
			ray = cam.ScreenPointToRay(Input.mousePosition);
			
			if(Slider_00.collider.Raycast(ray,out hit, 30) && settings.HANDLING_MAX>=0 && settings.HANDLING!=0){
				settings.HANDLING=0;
				settings.MAX_SPEED_R = settings.HANDLING_MAX_SPEED_R[settings.HANDLING];
				settings.DELTA_SPEED_R = settings.HANDLING_DELTA_SPEED_R[settings.HANDLING];
				
				mSound.playButtonSound(3);
				Point.transform.localPosition = new Vector3(PointPosition[0], this.Point.transform.localPosition.y, this.Point.transform.localPosition.z);
			}
			
			if(Slider_01.collider.Raycast(ray,out hit, 30) && settings.HANDLING_MAX>=1 && settings.HANDLING!=1){
				settings.HANDLING=1;
				settings.MAX_SPEED_R = settings.HANDLING_MAX_SPEED_R[settings.HANDLING];
				settings.DELTA_SPEED_R = settings.HANDLING_DELTA_SPEED_R[settings.HANDLING];
				
				mSound.playButtonSound(3);
				Point.transform.localPosition = new Vector3(PointPosition[1], this.Point.transform.localPosition.y, this.Point.transform.localPosition.z);		
			}
			
			if(Slider_02.collider.Raycast(ray,out hit, 30) && settings.HANDLING_MAX>=2 && settings.HANDLING!=2){
				settings.HANDLING=2;
				settings.MAX_SPEED_R = settings.HANDLING_MAX_SPEED_R[settings.HANDLING];
				settings.DELTA_SPEED_R = settings.HANDLING_DELTA_SPEED_R[settings.HANDLING];
				
				mSound.playButtonSound(3);
				Point.transform.localPosition = new Vector3(PointPosition[2], this.Point.transform.localPosition.y, this.Point.transform.localPosition.z);
			}
			
			if(Slider_03.collider.Raycast(ray,out hit, 30) && settings.HANDLING_MAX>=3 && settings.HANDLING!=3){
				settings.HANDLING=3;
				settings.MAX_SPEED_R = settings.HANDLING_MAX_SPEED_R[settings.HANDLING];
				settings.DELTA_SPEED_R = settings.HANDLING_DELTA_SPEED_R[settings.HANDLING];
				
				mSound.playButtonSound(3);
				Point.transform.localPosition = new Vector3(PointPosition[3], this.Point.transform.localPosition.y, this.Point.transform.localPosition.z);
			}			
		}
	}
}
