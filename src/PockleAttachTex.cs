/*
 * On start, hides this object when the parent button's PockleNo has a pockleData count of zero or
 * less; otherwise ChangeTex textures it for that number.
 */
using UnityEngine;

public class PockleAttachTex : MonoBehaviour {
	
	void Start () {
		
		GameObject parent = transform.parent.gameObject;
		int No = parent.GetComponent<PushBtn>().PockleNo;
		
		GameObject common = GameObject.Find("Common");
		int result = common.GetComponent<DataManager>().pockleData[No];
		
		if (result <= 0){
			gameObject.SetActive(false);
			return;
		}
		else{
			common.GetComponent<ChangeTex>().SelectTexture(gameObject,No);
		}
	}
}
