/*
 * On start, unlocks a food entry once the player's level reaches foodLevel: it applies foodMat,
 * writes foodName into the sibling Name label and enables the Food component.
 */
using UnityEngine;

public class FoodAttachTex : MonoBehaviour {
	
	public string foodName;
	public int foodLevel;
	public Material foodMat;
	
	void Start () {
		//図鑑開いた時にレベルチェックして食料に肉付ける
		
		int playerLevel = GameObject.Find("Common").GetComponent<DataManager>().level;
		
		if(playerLevel >= foodLevel){
			transform.renderer.material = foodMat;
			transform.parent.FindChild("Name").GetComponent<UILabel>().text = foodName;
			GetComponent<Food>().enabled = true;
		}
	}
}
