/*
 * On click, opens ZukanScript's detail view for PockleNo, but only when that entry's pockleData
 * count is positive.
 */
using UnityEngine;

public class PushBtn : MonoBehaviour {
	
	public GameObject COMMON;
	
	public int PockleNo;
	
	void OnClick(){
		
		int result = COMMON.GetComponent<DataManager>().pockleData[PockleNo];
		
		if(result > 0)
			COMMON.GetComponent<ZukanScript>().DisplayPockle(PockleNo);

	}

}
