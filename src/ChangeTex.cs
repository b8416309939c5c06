/*
 * Dresses a freshly instantiated character model for a given number. It textures the model's own
 * BODY renderer, then instantiates that number's head, body, hand and face prefabs where present
 * and hangs them on bones of the model's rig. Each piece may first have its material replaced by
 * one of the shared mat_ materials, and every piece takes the same texture tex[number].
 * ApperPockle calls SelectTexture right after Instantiate. SelectTextureFor2DCamera repeats the
 * work with fewer material cases and moves the attached parts to layer 9.
 */
using UnityEngine;

public class ChangeTex : MonoBehaviour {

	/// <summary>
	/// Texture sheets indexed by character number; a null slot skips the root BODY step.
	/// </summary>
	public Texture[] tex;

	/// <summary>
	/// Optional part prefabs indexed like tex; each needs a child named BODY with a Renderer, and
	/// every array must be longer than the largest number passed in.
	/// </summary>
	public GameObject[] head;
	public GameObject[] body;
	public GameObject[] hand;
	public GameObject[] face;

	public Material mat_Reflect;
	public Material mat_Gold;
	public Material mat_God;
	public Material mat_Clear;
	public Material mat_Flat;
	
	/// <summary>
	/// Expects _clone to have a child BODY and the metarig bone paths used below; a missing path
	/// makes Find return null and the following .gameObject access throws.
	/// </summary>
	public void SelectTexture(GameObject _clone, int _ossanNo) {
		Material myMat;

		
		// body
		if (tex [_ossanNo]) {
			if (_ossanNo == 33) {
				myMat = mat_Gold;
				_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if (_ossanNo == 19 || _ossanNo == 30) {
				myMat = mat_Reflect;
				_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if (_ossanNo == 32) {
				myMat = mat_Clear;
				_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if (_ossanNo == 36) {
				myMat = mat_God;
				_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
		}
		
		// head
		if (head [_ossanNo]) {
			// Each part is parented to a bone, moved to the model's root position and given unit
			// scale relative to that bone, since localScale is set after parenting.
			GameObject clonehead = Instantiate (head [_ossanNo]) as GameObject;
			
			if(_ossanNo == 16 || _ossanNo == 22 || _ossanNo == 23 || _ossanNo == 30){
				myMat = mat_Reflect;
				clonehead.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if(_ossanNo == 35 || _ossanNo == 36){
				myMat = mat_Gold;
				clonehead.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if(_ossanNo == 32){
				myMat = mat_Flat;
				clonehead.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			
			clonehead.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
			// Head and face parts share the head bone.
			clonehead.transform.parent = _clone.transform.Find ("metarig/hips/spine/neck/head").gameObject.transform;
			clonehead.transform.position = _clone.transform.position;
			clonehead.transform.localScale = new Vector3(1,1,1);
		}
		
		// body
		if (body [_ossanNo]) {
			GameObject clonebody = Instantiate (body [_ossanNo]) as GameObject;
			
			if(_ossanNo == 30){
				myMat = mat_Reflect;
				clonebody.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if(_ossanNo == 32){
				myMat = mat_Flat;
				clonebody.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if(_ossanNo == 36){
				myMat = mat_Gold;
				clonebody.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			
			clonebody.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
			// Body parts hang from the hips bone.
			clonebody.transform.parent = _clone.transform.Find ("metarig/hips").gameObject.transform;
			clonebody.transform.position = _clone.transform.position;
			clonebody.transform.localScale = new Vector3(1,1,1);
			
		}
		
		// hand
		if (hand [_ossanNo]) {
			GameObject clonehand = Instantiate (hand [_ossanNo]) as GameObject;
			
			if(_ossanNo == 34 || _ossanNo == 35){
				myMat = mat_Reflect;
				clonehand.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if(_ossanNo == 36){
				myMat = mat_Gold;
				clonehand.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			
			clonehand.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
			// Hand parts go on the right forearm only.
			clonehand.transform.parent = _clone.transform.Find ("metarig/hips/spine/shoulder_R/upper_arm_R/forearm_R").gameObject.transform;
			clonehand.transform.position = _clone.transform.position;
			clonehand.transform.localScale = new Vector3(1,1,1);
		}
		
		// face
		if (face[_ossanNo]) {
			GameObject cloneface = Instantiate (face [_ossanNo]) as GameObject;
			
			if(_ossanNo == 14){
				myMat = mat_Reflect;
				cloneface.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			cloneface.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
			cloneface.transform.parent = _clone.transform.Find ("metarig/hips/spine/neck/head").gameObject.transform;
			cloneface.transform.position = _clone.transform.position;
			cloneface.transform.localScale = new Vector3(1,1,1);
		}

	}
	

	/// <summary>
	/// Same steps as SelectTexture, except that number 32 gets no mat_Clear or mat_Flat override
	/// here and each attached part's BODY is put on layer 9; the root BODY keeps its layer.
	/// </summary>
	public void SelectTextureFor2DCamera(GameObject _clone, int _ossanNo) {
		Material myMat;

		
		// body
		if (tex [_ossanNo]) {
			if (_ossanNo == 33) {
				myMat = mat_Gold;
				_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if (_ossanNo == 19 || _ossanNo == 30) {
				myMat = mat_Reflect;
				_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if (_ossanNo == 36) {
				myMat = mat_God;
				_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			_clone.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];



		}
		
		// head
		if (head [_ossanNo]) {
			GameObject clonehead = Instantiate (head [_ossanNo]) as GameObject;
			
			if(_ossanNo == 16 || _ossanNo == 22 || _ossanNo == 23 || _ossanNo == 30){
				myMat = mat_Reflect;
				clonehead.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if(_ossanNo == 35 || _ossanNo == 36){
				myMat = mat_Gold;
				clonehead.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			
			// The layer changes on the BODY child only, not on the part's root object.
			clonehead.transform.FindChild ("BODY").gameObject.layer = 9;
			clonehead.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
			clonehead.transform.parent = _clone.transform.Find ("metarig/hips/spine/neck/head").gameObject.transform;
			clonehead.transform.position = _clone.transform.position;
			clonehead.transform.localScale = new Vector3(1,1,1);
		}
		
		// body
		if (body [_ossanNo]) {
			GameObject clonebody = Instantiate (body [_ossanNo]) as GameObject;
			
			if(_ossanNo == 30){
				myMat = mat_Reflect;
				clonebody.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if(_ossanNo == 36){
				myMat = mat_Gold;
				clonebody.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			
			clonebody.transform.FindChild ("BODY").gameObject.layer = 9;
			clonebody.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
			clonebody.transform.parent = _clone.transform.Find ("metarig/hips").gameObject.transform;
			clonebody.transform.position = _clone.transform.position;
			clonebody.transform.localScale = new Vector3(1,1,1);
			
		}
		
		// hand
		if (hand [_ossanNo]) {
			GameObject clonehand = Instantiate (hand [_ossanNo]) as GameObject;
			
			if(_ossanNo == 34 || _ossanNo == 35){
				myMat = mat_Reflect;
				clonehand.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			else if(_ossanNo == 36){
				myMat = mat_Gold;
				clonehand.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			
			clonehand.transform.FindChild ("BODY").gameObject.layer = 9;
			clonehand.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
			clonehand.transform.parent = _clone.transform.Find ("metarig/hips/spine/shoulder_R/upper_arm_R/forearm_R").gameObject.transform;
			clonehand.transform.position = _clone.transform.position;
			clonehand.transform.localScale = new Vector3(1,1,1);
		}
		
		// face
		if (face[_ossanNo]) {
			GameObject cloneface = Instantiate (face [_ossanNo]) as GameObject;
			
			if(_ossanNo == 14){
				myMat = mat_Reflect;
				cloneface.transform.FindChild ("BODY").GetComponent<Renderer> ().material = myMat;
			}
			cloneface.transform.FindChild ("BODY").gameObject.layer = 9;
			cloneface.transform.FindChild ("BODY").GetComponent<Renderer> ().material.mainTexture = tex [_ossanNo];
			cloneface.transform.parent = _clone.transform.Find ("metarig/hips/spine/neck/head").gameObject.transform;
			cloneface.transform.position = _clone.transform.position;
			cloneface.transform.localScale = new Vector3(1,1,1);
		}
		
	}
}
