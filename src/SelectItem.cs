/*
 * Shop item button: on start it greys itself and shows sold out when the owned rank in its
 * category reaches its own rank, and on click it highlights itself, shrinks the two sibling items
 * and passes its details to ShopScript.
 */
using UnityEngine;

public class SelectItem : MonoBehaviour {

	// 共通オブジェクト
	public GameObject COMMON;

	public string thisName;
	public int thisPrice;
	public int thisNovelNo;
	public int thisCategory;
	public int thisRank;

	public GameObject item1;
	public GameObject item2;

	void Start ()
	{
		int myRank = 0;
		// Categories other than 1 and 2 keep myRank at 0, so such an item counts as owned only
		// when thisRank is 0 or below.
		switch(thisCategory){
		case 1:
			myRank = COMMON.GetComponent<DataManager>().my_Compass_Rank;
			break;
		case 2:
			myRank = COMMON.GetComponent<DataManager>().my_Wand_Rank;
			break;
		}
		if(myRank >= thisRank){
			Color itemGrayScale = new Color(124/255f,124/255f,124/255f);
			transform.FindChild("Background").GetComponent<UISprite>().color = itemGrayScale;
			transform.FindChild("SoldOut").GetComponent<UISprite>().enabled = true;
		}
	}

	void OnClick () {
		// Clicking the item already selected in the shop does nothing, so the enlarge and speech
		// are not replayed.
		if(COMMON.GetComponent<ShopScript>().itemName != thisName){
			string thisImageName = transform.FindChild("Background").GetComponent<UISprite>().spriteName;
			item1.transform.FindChild("Background").GetComponent<UISprite>().depth = 0;
			iTween.ScaleTo(item1,iTween.Hash("x",1, "y",1, "z",1, "time",0.4));
			item2.transform.FindChild("Background").GetComponent<UISprite>().depth = 0;
			iTween.ScaleTo(item2,iTween.Hash("x",1, "y",1, "z",1, "time",0.4));
			
			// Depth 1 over the siblings' 0 draws the enlarged item on top of its neighbours.
			GetComponentInChildren<UISprite>().depth = 1;
			iTween.ScaleTo(gameObject,iTween.Hash("x",1.1, "y",1.1, "z",1, "time",0.4));
			
			COMMON.GetComponent<ShopScript>().SpeakAboutItem(thisName,thisPrice,thisNovelNo,thisImageName,thisCategory,thisRank);
		}
	}
}
