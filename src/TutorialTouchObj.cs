/*
 * Handles tutorial touch input with two kinds of press. A press whose ray from Camera2D hits any
 * collider counts as a UI press, and while it is held it collects the Heart-tagged objects under
 * the pointer. A press that hits no UI and moves no more than 5 pixels is a tap, and on release it
 * raycasts from the main camera. A tap on BODY advances a touch counter on that character, and
 * TouchPockle runs the matching scripted step with sound, particles, shaking and TutorialScript
 * callbacks. The ninth touch spawns hearts and destroys the character.
 */
using UnityEngine;

public class TutorialTouchObj : MonoBehaviour {
	
	public GameObject POCKLE;
	
	public GameObject Camera2D;
	
	/// <summary>
	/// The object GetClickObj last hit; LookAtCam and TouchPockle act on its parent. It is cleared
	/// when the character is reset or destroyed.
	/// </summary>
	public GameObject selectedGameObject;
	
	public Vector3 touchDownPos;
	
	/// <summary>
	/// Set once the held pointer is more than 5 screen pixels from touchDownPos, and reset on every
	/// release; while set, the release is not treated as a tap.
	/// </summary>
	private bool moving;
	
	public bool isTouchUI;
	
	public AudioClip Duck0;
	public AudioClip Duck1;
	public AudioClip Duck2;
	public AudioClip Duck3;
	public AudioClip Duck4;
	
	public AudioClip Delete1;
	public AudioClip Delete2;
	public AudioClip Delete3;
	
	public AudioClip spray;
	
	public GameObject Particle_shock;
	public GameObject Particle_sweat;
	public GameObject Particle_smoke;
	public GameObject Particle_spray;
	
	public GameObject Heart_prefab;
	public GameObject heartArea;
	
	/// <summary>
	/// Counts the hearts collected here; it is never reset in this class.
	/// </summary>
	public int GetHeartCount;
	
	void Update () {
		
		// Any collider within 100 units along Camera2D's ray marks the whole press as a UI press,
		// so it can never become a 3D tap.
		if (Input.GetMouseButtonDown(0)) {
			touchDownPos = Input.mousePosition;
			RaycastHit hit;
			Ray ray = Camera2D.camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100)) {
				isTouchUI = true;
			}		
		}
		
		if(Input.GetMouseButton(0)){
			if(Vector3.Distance(touchDownPos, Input.mousePosition) > 5){
				moving = true;
			}
			
			if (isTouchUI) {
				RaycastHit hit;
				Ray ray = Camera2D.camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 100)) {
					GameObject tmp = hit.collider.gameObject;
					if(tmp.tag == "Heart"){
						// The collider is disabled before DeleteHeart so the same heart can't be
						// hit, and counted, again on later frames of the same drag.
						tmp.collider.enabled = false;
						tmp.SendMessage("DeleteHeart");
						GetHeartCount++;
						// The check is >= 9, so GetAllHeart runs on the ninth collected heart and
						// again on each one after it.
						if(GetHeartCount >= 9){
							GetComponent<TutorialScript>().GetAllHeart();
						}
					}
				}
			}
		}
		if(Input.GetMouseButtonUp(0)){
			
			// Both flags are reset on every release, so each press is judged on its own.
			if(!moving && !isTouchUI){
				GetClickObj();
			}
			moving = false;
			isTouchUI = false;
		}
	}
	/// <summary>
	/// Raycasts up to 100 units from the main camera. Only an object named BODY goes on to
	/// TouchPockle; a miss clears selectedGameObject, and a hit on anything else still replaces it.
	/// </summary>
	void GetClickObj(){
		
		Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if(Physics.Raycast(ray,out hit,100)){
			selectedGameObject = hit.collider.gameObject;
			if(selectedGameObject.name == "BODY"){
				TouchPockle();
			}
		}
		else{
			selectedGameObject = null;
		}
	}
	/// <summary>
	/// Stops the character and sets its direction to the yaw turn that faces the camera. Euler
	/// angles lie in [0,360), so after one wrap the result is in (-180,180]; for example camera 30
	/// and character 10 give 200, wrapped to -160.
	/// </summary>
	void LookAtCam(){
		
		float cam = Camera.main.transform.eulerAngles.y;
		float just = selectedGameObject.transform.eulerAngles.y;
		float toCam = 180 - just + cam;
		
		if(toCam > 180) 
			toCam -= 360;
		
		GameObject tmp = selectedGameObject.transform.parent.gameObject;
		
		tmp.GetComponent<TutorialCharacterMotion>().speed = 0;
		tmp.GetComponent<TutorialCharacterMotion>().direction = toCam;
	}
	/// <summary>
	/// Increments the touch count kept on the character root (BODY's parent) and runs the step for
	/// the new count. Counts above 9 match no case and do nothing.
	/// </summary>
	void TouchPockle(){
		
		GameObject tmp = selectedGameObject.transform.parent.gameObject;
		// Points the tutorial camera rig, the main camera's parent, at the touched character.
		Camera.main.transform.parent.gameObject.GetComponent<TutorialMoveCamera>().targetPockle = tmp;
		tmp.GetComponent<TutorialCharacterMotion>().touchCount ++;
		// Read up front, but only the ninth step uses it, as the number of hearts to spawn.
		int pockleHeart = tmp.GetComponent<TutorialCharacterMotion>().myPockleHeart;
		
		switch(tmp.GetComponent<TutorialCharacterMotion>().touchCount){
		case 1:
			GetComponent<TutorialScript>().PickPockle_1();
			audio.clip = Duck1;
			audio.Play();
			createParticle(Particle_shock,tmp,1);
			
			iTween.ShakeScale(tmp,iTween.Hash("amount",Vector3.one*0.02f,"time",0.8f));
			
			tmp.GetComponent<TutorialCharacterMotion>().locomotion.Do(0,-120);
			break;
		case 2:
			tmp.GetComponent<TutorialCharacterMotion>().locomotion.Do(0f,-90f);
			createParticle(Particle_sweat,tmp,15);
			GetComponent<TutorialScript>().PickPockle_2();
			audio.clip = Duck4;
			audio.Play();
			
			iTween.ShakeScale(tmp,iTween.Hash("amount",Vector3.one*0.02f,"time",0.8f));
			break;
		case 3:
			tmp.GetComponent<TutorialCharacterMotion>().locomotion.Do(0f,140f);
			createParticle(Particle_sweat,tmp,30);
			GetComponent<TutorialScript>().PickPockle_2();
			audio.clip = Duck4;
			audio.Play();
			
			iTween.ShakeScale(tmp,iTween.Hash("amount",Vector3.one*0.02f,"time",0.8f));
			break;
		case 4:
			tmp.GetComponent<TutorialCharacterMotion>().locomotion.Do(0f,-140f);
			createParticle(Particle_sweat,tmp,50);
			GetComponent<TutorialScript>().PickPockle_2();
			audio.clip = Duck4;
			audio.Play();
			
			iTween.ShakeScale(tmp,iTween.Hash("amount",Vector3.one*0.02f,"time",0.8f));
			break;
		case 5:
			GetComponent<TutorialScript>().PickPockle_3();
			audio.clip = Delete1;
			audio.Play();
			createParticle(Particle_smoke,tmp,1);
			
			// The fifth touch moves the character to a fixed local spot with zero rotation, and
			// clears the selection and the camera target so the camera stops following it.
			tmp.transform.localPosition = new Vector3(6.94f,3f,2.06f);			
			tmp.transform.localEulerAngles = new Vector3(0,0,0);
			selectedGameObject = null;
			
			Camera.main.transform.parent.gameObject.GetComponent<TutorialMoveCamera>().targetPockle = null;
			break;
		case 6:
			// The sixth touch turns the character toward the camera and ends the hand tutorial.
			LookAtCam();
			audio.clip = Duck1;
			audio.Play();
			
			GetComponent<TutorialScript>().isHandTutorial = false;
			GetComponent<TutorialScript>().Found2ndPockle();
			break;
		case 7:
		// The seventh and eighth touches share the spray step.
		case 8:
			audio.clip = spray;
			audio.Play();
			createParticle(Particle_spray,tmp,20);
			iTween.ShakeScale(tmp,iTween.Hash("amount",Vector3.one*0.02f,"time",0.8f));
			break;
		case 9:
			audio.clip = Delete1;
			audio.Play();
			createParticle(Particle_smoke,tmp,1);
			
			// The hearts are spawned before Destroy. The camera target and selection are then
			// cleared so nothing keeps a reference to the destroyed character.
			createHeart(Heart_prefab,pockleHeart);
			
			Destroy(tmp);
			selectedGameObject = null;
			Camera.main.transform.parent.gameObject.GetComponent<TutorialMoveCamera>().targetPockle = null;
			GetComponent<TutorialScript>().CompleteMission();
			break;
		}
	}
	/// <summary>
	/// Instantiates the prefab 0.1 units above the target's current position, unparented, so it
	/// doesn't follow the character. value becomes maxParticles, which caps how many particles can
	/// exist at once.
	/// </summary>
	public void createParticle(GameObject particle_obj,GameObject parent_obj,int value){
		
		GameObject obj = Instantiate(particle_obj) as GameObject;
		obj.transform.position = parent_obj.transform.position + Vector3.up*0.1f;
		obj.particleSystem.Simulate(0);
		obj.particleSystem.Play();
		obj.GetComponent<ParticleSystem>().maxParticles = value;
	}
	/// <summary>
	/// Spawns value hearts, none when value is 0 or less. Each moves in local space over 0.5 s to a
	/// random point inside heartArea's sprite size, shifted 50 down; a 200x100 area gives x in
	/// [-100,100] and y in [-100,0].
	/// </summary>
	void createHeart(GameObject heart_prefab,int value){
		
		for(int i = 1;i <= value;i++){
			GameObject heart = Instantiate(heart_prefab) as GameObject;
			
			float width = heartArea.GetComponent<UISprite>().width;
			float height = heartArea.GetComponent<UISprite>().height;
			
			float x = Random.Range(-width/2f,width/2f);
			float y = Random.Range(-height/2f,height/2f) - 50;
			
			iTween.MoveTo(heart,iTween.Hash("x",x,"y",y,"easeType","easeInOutQuad","Time",0.5,"islocal",true));
			iTween.ShakeScale(heart,iTween.Hash("amount",Vector3.one*1f));
		}
	}

}
