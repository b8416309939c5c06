/*
 * On start, writes this list button's number and, only for found entries, its name; the New badge
 * stays only when the count is exactly 1.
 */
using UnityEngine;

public class SetZukan : MonoBehaviour {
	
	void Start () {
		GameObject common = GameObject.Find("Common");
		
		int No = GetComponent<PushBtn>().PockleNo;		
		
		// D3 pads the number to three digits, so 7 shows as No.007.
		gameObject.transform.FindChild("Number").GetComponent<UILabel>().text = string.Format("No.{0:D3}",No);
		
		int result = common.GetComponent<DataManager>().pockleData[No];
		
		if(result > 0){
			string name = common.GetComponent<ZukanScript>().GetPockleName(No);
			gameObject.transform.FindChild("Name").GetComponent<UILabel>().text = name;
		}
		
		if(result != 1){
			gameObject.transform.FindChild("New").gameObject.SetActive(false);
		}
		
	}
}
