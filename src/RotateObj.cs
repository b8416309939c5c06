/*
 * Lets the user drag horizontally from the object named BODY to spin this transform about Y, and
 * eases it back toward zero yaw while not dragging.
 */
using UnityEngine;

public class RotateObj : MonoBehaviour {
	
	public Vector3 touchDownPos;
	
	public float swipeDistanceX;
		
	public bool rotatng ;
	
	void Update () {
		
		if (Input.GetMouseButtonDown (0)) {
			
			Ray ray;
			RaycastHit hit;
			
			GameObject observation_camera = GameObject.Find("Camera");
			
			ray = observation_camera.camera.ScreenPointToRay (Input.mousePosition);
			
			
			if (Physics.Raycast (ray, out hit, 100)) {
				
				
				if(hit.collider.gameObject.name == "BODY"){
					touchDownPos = Input.mousePosition;
					rotatng = true;
					Debug.Log("rotatng = true");
				}
			}			
		}
		
		if(Input.GetMouseButton(0)){
			if(rotatng){
				// The per-frame turn uses the total offset from touch-down, not this frame's
				// movement, so a pointer held 100 pixels right keeps turning 2 degrees every
				// frame.
				swipeDistanceX = Input.mousePosition.x - touchDownPos.x;
				transform.Rotate(0,-swipeDistanceX/50f,0);
			}
		}
		if(Input.GetMouseButtonUp(0)){
			rotatng = false;	
			Debug.Log("rotatng = false");
		}
		// Steps 2 degrees per frame back toward 0, and leaves angles within about 1 degree of 0
		// (at most 1 or at least 359) alone so the motion settles instead of swinging past 0.
		if(!rotatng){
			if(transform.eulerAngles.y >1){
				if(transform.eulerAngles.y <= 180){
					transform.Rotate(0,-2,0);	
				}
			}
			
			if(transform.eulerAngles.y > 180){
				if(transform.eulerAngles.y < 359)
				transform.Rotate(0,2,0);
			}
		}
	
	}
}
