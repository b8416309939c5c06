/*
 * Runs the shop scene: the transition mask opens on start, two tabs switch between compass and
 * wand item boxes, and the selected item's details are held in shared item fields. SpeakAboutItem
 * fills those fields from an item button; CheckPrice, ShowConfirmExchnage and ExchangeItem then
 * read them, and ResetItemInfo clears them. Purchase subtracts points, saves the new rank to
 * PlayerPrefs, sends an analytics event and greys the item out. Escape closes the confirmation or
 * returns to Main, and RandomSpeak shows a line from the stored comment text.
 */
using UnityEngine;

public class ShopScript : MonoBehaviour {

	// トランジションマークオブジェクト
	public GameObject transitMask;

	// 各価格オブジェクト
	public GameObject CompassBox;
	public GameObject WandBox;

	public GameObject compass1;
	public GameObject compass2;
	public GameObject compass3;
	public GameObject wand1;
	public GameObject wand2;
	public GameObject wand3;

	public GameObject	CompassTab;
	public GameObject	WandTab;

	// 確認オブジェクト
	public GameObject ConfirmExchnage;
	
	// アイテム情報
	public string itemName;
	public int itemPrice;
	public string itemImageName;
	public int itemCategory;
	public int itemRank;

	// 神からの一言を格納
	public string god_comment_data;

	void Awake()
	{
		// Read in Awake, so it holds whatever the title scene saved before this scene loaded.
		god_comment_data = PlayerPrefs.GetString("TEXT_GOD");
	}
	
	void Start ()
	{
		GetComponent<TextManager>().DisplayText(0, 1);
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask,iTween.Hash("x",10, "y",10, "time",0.8f, "easetype",iTween.EaseType.easeOutCirc));
		// The mask grows over 0.8 s and its parent is hidden after 1 s, once the opening has
		// finished.
		Invoke("DesappearMark",1);
		ShowCompass();
	}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			// 確認オブジェクトがアクティブだったら閉じる
			if(ConfirmExchnage.activeSelf){
				HideConfirmExchnage();
			}else{
				TransitionMain();
			}
		}
	}

	void DesappearMark()
	{
		transitMask.transform.parent.gameObject.SetActive(false);
	}

	void TransitionMain ()
	{
		transitMask.transform.parent.gameObject.SetActive(true);
		// The mask shrinks over 0.8 s and the level load is delayed by the same 0.8 s, so the
		// scene changes right as the mask closes.
		iTween.ScaleTo(transitMask,iTween.Hash("x",0, "y",0, "time",0.8, "easetype",iTween.EaseType.easeOutCirc));
		Invoke("TransitionMain2",0.8f);
	}
	void TransitionMain2 ()
	{
		Application.LoadLevel("Main");
	}

	void TransitionZukan ()
	{
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask,iTween.Hash("x",0, "y",0, "time",0.8f, "easetype",iTween.EaseType.easeOutCirc));
		Invoke("TransitionZukan2",0.8f);
	}
	void TransitionZukan2 ()
	{
		Application.LoadLevel("Zukan");
	}

	void ShowCompass()
	{	
		// Called while the old box is still active, so it resets the scale of items in the box
		// being left.
		ResetItemInfo();

		Color Disable = new Color(1, 1, 1, 200f/255f);
		Color Enable = new Color(1, 1, 1, 1);
		
		CompassBox.SetActive(true);
		WandBox.SetActive(false);
		iTween.ScaleTo(CompassBox,iTween.Hash("x",1, "y",1, "z",1, "easeType","easeOutElastic", "Time",2,"islocal", true));
		iTween.Stop(WandBox);
		// The hidden box is left at 0.7 scale so its next ShowWand call animates from 0.7 up to 1
		// with the elastic ease.
		WandBox.transform.localScale = new Vector3(0.7f,0.7f,0.7f);

		CompassTab.transform.FindChild("Background").GetComponent<UISprite>().color = Enable;
		WandTab.transform.FindChild("Background").GetComponent<UISprite>().color = Disable;

		// The active tab gets depth 2 and full alpha, sits on top of the other, and slides further
		// out (x -25 against -15).
		CompassTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
		WandTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;

		iTween.MoveTo(CompassTab,iTween.Hash("x",-25,"y",20,"easeType","easeOutQuint","Time",0.4,"islocal",true));
		iTween.MoveTo(WandTab,iTween.Hash("x",-15,"y",-140,"easeType","easeOutQuint","Time",0.4,"islocal",true));
		
	}

	void ShowWand()
	{	
		ResetItemInfo();
		
		Color Disable = new Color(1, 1, 1, 200f/255f);
		Color Enable = new Color(1, 1, 1, 1);
		
		CompassBox.SetActive(false);
		WandBox.SetActive(true);
		iTween.ScaleTo(WandBox,iTween.Hash("x",1, "y",1, "z",1, "easeType","easeOutElastic", "Time",2,"islocal", true));
		iTween.Stop(CompassBox);
		CompassBox.transform.localScale = new Vector3(0.7f,0.7f,0.7f);

		CompassTab.transform.FindChild("Background").GetComponent<UISprite>().color = Disable;
		WandTab.transform.FindChild("Background").GetComponent<UISprite>().color = Enable;

		CompassTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
		WandTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;

		iTween.MoveTo(CompassTab,iTween.Hash("x",-15,"y",20,"easeType","easeOutQuint","Time",0.4,"islocal",true));
		iTween.MoveTo(WandTab,iTween.Hash("x",-25,"y",-140,"easeType","easeOutQuint","Time",0.4,"islocal",true));
		
	}

	void ItemGrayOut()
	{
		GameObject grayItem = null;
		// Maps category and rank to one of six item objects; any other pair leaves grayItem null
		// and nothing is greyed.
		switch(itemCategory){
		case 1:
			switch(itemRank){
			case 1:
				grayItem = compass1;
				break;
			case 2:
				grayItem = compass2;
				break;
			case 3:
				grayItem = compass3;
				break;
			}
			break;
		case 2:
			switch(itemRank){
			case 1:
				grayItem = wand1;
				break;
			case 2:
				grayItem = wand2;
				break;
			case 3:
				grayItem = wand3;
				break;
			}
			break;
		}

		// アイテムグレーアウト
		if(grayItem){
			Color itemGrayScale = new Color(124/255f,124/255f,124/255f);
			grayItem.transform.FindChild("Background").GetComponent<UISprite>().color = itemGrayScale;
			grayItem.transform.FindChild("SoldOut").GetComponent<UISprite>().enabled = true;
		}
	}

	public void SpeakAboutItem(string name,int price,int novelNo, string imagename, int category, int rank)
	{
		GetComponent<TextManager>().IsShowingText = false;
		itemName = name;
		itemPrice = price;
		itemImageName = imagename;
		itemCategory = category;
		itemRank = rank;
		// Each item uses its own text range, novelNo to novelNo + 10.
		GetComponent<TextManager>().DisplayText(novelNo,novelNo + 10);
	}

	void CheckPrice()
	{
		bool alreadyHere = false;
		// Ownership follows which box is visible, not itemCategory; owning rank 2 also counts rank
		// 1 as owned, and after a reset itemRank 0 always reads as owned.
		if(CompassBox.activeSelf){
			if(GetComponent<DataManager>().my_Compass_Rank >= itemRank){
				alreadyHere = true;
			}
		}else if(WandBox.activeSelf){
			if(GetComponent<DataManager>().my_Wand_Rank >= itemRank){
				alreadyHere = true;
			}
		}

		// 既に持っている時
		if(alreadyHere){
			GetComponent<TextManager>().DisplayText(90,100);
		}else{
		// 所持ポイントが足りない時
			if(GetComponent<DataManager>().nowPoint < itemPrice){
				GetComponent<TextManager>().DisplayText(70,80);
			}else{
				GetComponent<TextManager>().DisplayText(80,90);
			}
		}

	}

	void ShowConfirmExchnage()
	{
		ConfirmExchnage.SetActive(true);
		ConfirmExchnage.transform.Find("Item/Price").GetComponent<UILabel>().text = itemPrice + "pt";
		ConfirmExchnage.transform.Find("Item/Background").GetComponent<UISprite>().spriteName = itemImageName;
	}

	void HideConfirmExchnage()
	{
		GetComponent<TextManager>().IsShowingText = false;
		GetComponent<TextManager>().DisplayText(0,1);
		ResetItemInfo();
		ConfirmExchnage.SetActive(false);
	}

	public void ResetItemInfo()
	{
		if(CompassBox.activeSelf){
			iTween.ScaleTo(compass1,iTween.Hash("x",1, "y",1, "z",1, "time",0.4));
			iTween.ScaleTo(compass2,iTween.Hash("x",1, "y",1, "z",1, "time",0.4));
			iTween.ScaleTo(compass3,iTween.Hash("x",1, "y",1, "z",1, "time",0.4));
		}else if(WandBox.activeSelf){
			iTween.ScaleTo(wand1,iTween.Hash("x",1, "y",1, "z",1, "time",0.4));
			iTween.ScaleTo(wand2,iTween.Hash("x",1, "y",1, "z",1, "time",0.4));
			iTween.ScaleTo(wand3,iTween.Hash("x",1, "y",1, "z",1, "time",0.4));
		}
		itemName = null;
		itemPrice = 0;
		itemImageName = null;
		itemCategory = 0;
		itemRank = 0;
	}

	void ExchangeItem()
	{
		// Points are removed and the display refreshed before the rank is saved.
		GetComponent<DataManager>().RemovePoint(itemPrice);
		GetComponent<DataManager>().RenewPointInfo();

		int myLevel = GetComponent<DataManager>().level;

		switch(itemCategory){
		case 1:
			GetComponent<DataManager>().my_Compass_Rank = itemRank;
			PlayerPrefs.SetInt("KEY_COMPASS_RANK", itemRank);

			// レアアイテムの時にガイドフラグを立てる
			if(itemRank == 1){
				PlayerPrefs.SetInt("KEY_COMPASS_FIRST", 1);
			}

			PlayerPrefs.Save();
			GetComponent<AnalyticsManager>().SendEvent("Shop", "Lv" + myLevel, "Compass" + itemRank, 1);
			break;
		case 2:
			GetComponent<DataManager>().my_Wand_Rank = itemRank;
			PlayerPrefs.SetInt("KEY_WAND_RANK", itemRank);

			// レアアイテムの時にガイドフラグを立てる
			if(itemRank == 1){
				PlayerPrefs.SetInt("KEY_WAND_FIRST", 1);
			}

			PlayerPrefs.Save();
			GetComponent<AnalyticsManager>().SendEvent("Shop", "Lv" + myLevel, "Wand" + itemRank, 1);
			break;
		}

		// Must run before HideConfirmExchnage, which calls ResetItemInfo and zeroes itemCategory
		// and itemRank; in the other order no item would be greyed.
		ItemGrayOut();
		HideConfirmExchnage();
	}

	// 購入
	public void MessageForPurchase()
	{
		GetComponent<TextManager>().DisplayText(100,104);
	}
	public void MessageForPurchase3Times()
	{
		GetComponent<TextManager>().DisplayText(105,109);
	}

	// ポケコがしゃべる
	public void RandomSpeak()
	{
		if(god_comment_data != string.Empty){
			// Takes a random segment 1..20 of the slash-separated text, never segment 0, so the
			// text needs at least 21 segments.
			string[] godCommentArray = god_comment_data.Split('/');
			string godComment = godCommentArray[Random.Range(1,21)];
			Debug.Log(godComment);
			GetComponent<TextManager>().DirectDeisplayText(godComment);
		}
	}
}
