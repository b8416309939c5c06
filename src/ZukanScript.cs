/*
 * Runs the collection screen. On start it shows a banner for non-purchasers, opens the transition
 * mask and shows what share of entries 1 to 36 have a positive pockleData count. Each frame it
 * hides the scroll arrows at the list ends, and Escape closes the detail view, leaves the food
 * list, or goes to the Main scene, in that order. DisplayPockle builds a detail view around a
 * spawned model and DeletePockle tears it down. TakePicture switches between a paused screenshot
 * view, saved to disk and read back into a UITexture, and normal play, using Time.timeScale to
 * tell which way to switch.
 */
using UnityEngine;
using System.Collections;

public class ZukanScript : MonoBehaviour {
	
	public Entity_Pockle PockleFile;
	
	public GameObject BGM;
	public GameObject transitMask;
	public GameObject pockleModelData;
	/// <summary>
	/// The model DisplayPockle spawned; while it exists the detail view is open, and Escape
	/// handling and the scene transitions check it.
	/// </summary>
	public GameObject pockleNow;
	public GameObject Detail;
	
	public GameObject Arrow_pockle;
	public GameObject Arrow_food;
	public GameObject arrowLeft_pockle;
	public GameObject arrowRight_pockle;
	public GameObject arrowLeft_food;
	public GameObject arrowRight_food;
	
	public GameObject pockleBackGround;
	
	public GameObject heartPt;
	public GameObject findPt;
	
	/// <summary>
	/// Number of the entry shown in the detail view; the analytics events send it.
	/// </summary>
	public int ossanNo;
	public string pockleName;
	public string pockleCaption;
	
	public AudioClip bgmClip;
	public AudioClip camClip;

	public GameObject ScreenShot;
	public GameObject btn_screenshot;
	public GameObject PictureLogo;
	public GameObject Tab;
	public GameObject PockleScrollView;
	public GameObject FoodScrollView;
	public GameObject PockleTab;
	public GameObject FoodTab;
	
	/// <summary>
	/// Path of the latest saved capture, which DisplayScreenshot reads and ShareImage sends.
	/// </summary>
	public string ScreenShotImagePath;
	
	/// <summary>
	/// Captions joined with '/'. When this is empty, DisplayPockle uses the sheet's Caption
	/// instead.
	/// </summary>
	public string pockle_caption_data;
	int FoundValue;
	public GameObject CompleteLevel;
	
	public GameObject Title;
	
	/// <summary>
	/// Awake runs before any Start in the scene, so a DisplayPockle call made from another script's
	/// Start already sees the loaded captions.
	/// </summary>
	void Awake(){
		Debug.Log("図鑑のAwake");
		pockle_caption_data = PlayerPrefs.GetString("TEXT_CAPTION");
	}
	
	void Start () {
		
		Debug.Log("図鑑のStart");
		
		//バナー広告の表示
		SelectBannerAd();

		//初期設定
		ShowPockleScrollView();
		// The detail view, the logo and the screenshot panel start hidden; only the entry list
		// shows.
		Detail.SetActive(false);
		PictureLogo.SetActive(false);
		ScreenShot.transform.parent.gameObject.SetActive(false);
		//画面暗転のやつ ここから
		transitMask.transform.parent.gameObject.SetActive(true);
		// The mask grows to scale 10 over 0.8 s. DesappearMark hides its parent after 1 s, once
		// the growth has finished.
		iTween.ScaleTo(transitMask,iTween.Hash("x",10,"y",10,"time",0.8f,"easetype",iTween.EaseType.linear));
		Invoke("DesappearMark",1f);
		//ここまで
		
		for(int i = 1; i <= 36 ; i++){
			// Indices 1 to 36 are counted, so pockleData must hold at least 37 items; index 0 is
			// skipped.
			if(GetComponent<DataManager>().pockleData[i] > 0){
				FoundValue ++;
			}
		}
		// The percentage is truncated: 10 found gives 27.77…, shown as 27%.
		CompleteLevel.GetComponent<UILabel>().text = (int)((FoundValue / 36f)*100f) + "%";
		
	}
	
	void Update () {
		
		if(PockleScrollView.activeSelf){
			// Local x at or above -400 means the list is at its start, and at or below -3400 at
			// its end. Only the arrow at the reached end is turned off; the other keeps its last
			// state.
			if(PockleScrollView.transform.localPosition.x >= -400){
				arrowLeft_pockle.SetActive(false);
			}
			else if(PockleScrollView.transform.localPosition.x <= -3400){
				arrowRight_pockle.SetActive(false);
			}
			else{
				arrowLeft_pockle.SetActive(true);
				arrowRight_pockle.SetActive(true);
			}			
		}
		if(FoodScrollView.activeSelf){
			// The food list follows the same rule with bounds -100 and -2150.
			if(FoodScrollView.transform.localPosition.x >= -100){
				arrowLeft_food.SetActive(false);	
			}	
			else if(FoodScrollView.transform.localPosition.x <= -2150){
				arrowRight_food.SetActive(false);
			}
			else{
				arrowLeft_food.SetActive(true);
				arrowRight_food.SetActive(true);	
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			//遷移先はメインメニュー
			if(pockleNow){
				DeletePockle();
			}
			else{
				if(FoodScrollView.activeSelf){
					ShowPockleScrollView();
				}
				else {
					//画面暗転のやつ
					TransitionMain();
				}
			}
		}
		
	}
	
	void DesappearMark(){
		transitMask.transform.parent.gameObject.SetActive(false);
	}
	
	public void SelectBannerAd(){
		// A nonzero purchase flag means no banner. adZukanBannerNo 1 and 2 pick a fixed banner, 10
		// picks one at random, and any other value shows none.
		if(PlayerPrefs.GetInt("KEY_PURCHASE_USER") == 0){
		
			if(GetComponent<DataManager>().adZukanBannerNo == 1){
				GameObject.Find("Ad").GetComponent<AdManager>().ShowBanner();	
			}
			else if(GetComponent<DataManager>().adZukanBannerNo == 2){
				GameObject.Find("Ad").GetComponent<AdManager>().ShowBannerAppC();
			}
			else if(GetComponent<DataManager>().adZukanBannerNo == 10){
					// The int overload excludes the upper bound, so ran is 1 or 2.
					int ran = Random.Range (1,3);
					switch(ran) {
							case 1:
								GameObject.Find("Ad").GetComponent<AdManager>().ShowBanner();
								break;
							case 2:
								GameObject.Find("Ad").GetComponent<AdManager>().ShowBannerAppC();	
								break;
					}
			}
		}
	}
	
	/// <summary>
	/// Hides the model, shrinks the mask to zero over 0.8 s and loads Main after the same 0.8 s.
	/// Both banners are hidden at once.
	/// </summary>
	void TransitionMain(){
		
		if(pockleNow){
			pockleNow.SetActive(false);
		}
		
		transitMask.transform.parent.gameObject.SetActive(true);
	
		iTween.ScaleTo(transitMask,iTween.Hash("x",0,"y",0,"time",0.8f,"easetype",iTween.EaseType.linear));
		Invoke("TransitionMain2",0.8f);
		GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
		GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
		
	}
	void TransitionMain2(){
		Application.LoadLevel("Main");
	}
	
	/// <summary>
	/// Same sequence as TransitionMain, but it ends in the Shop scene.
	/// </summary>
	void TransitionShop(){
		
		if(pockleNow){
			pockleNow.SetActive(false);
		}
		
		transitMask.transform.parent.gameObject.SetActive(true);
	
		iTween.ScaleTo(transitMask,iTween.Hash("x",0,"y",0,"time",0.8f,"easetype",iTween.EaseType.linear));
		Invoke("TransitionShop2",0.8f);
		GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
		GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
		
	}
	void TransitionShop2(){
		Application.LoadLevel("Shop");
	}
	
	/// <summary>
	/// Brings the entry tab forward: full alpha and depth 2 against the food tab's 200/255 alpha
	/// and depth 1. The front tab slides to x -25 and the other to -15 over 0.4 s.
	/// </summary>
	void ShowPockleScrollView(){
		
		Color whiteA = new Color(1f, 1f, 1f, 200f/255f);
		Color white = new Color(1f, 1f, 1f, 1f);

		Arrow_pockle.SetActive(true);
		Arrow_food.SetActive(false);
		PockleScrollView.SetActive(true);
		FoodScrollView.SetActive(false);
		PockleTab.transform.FindChild("Background").GetComponent<UISprite>().color = white;
		FoodTab.transform.FindChild("Background").GetComponent<UISprite>().color = whiteA;
		PockleTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
		FoodTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
		
		iTween.MoveTo(PockleTab,iTween.Hash("x",-25,"y",20,"easeType","easeOutQuint","Time",0.4,"islocal",true));
		iTween.MoveTo(FoodTab,iTween.Hash("x",-15,"y",-140,"easeType","easeOutQuint","Time",0.4,"islocal",true));
		
	}

	/// <summary>
	/// Mirror of ShowPockleScrollView, with the food tab in front.
	/// </summary>
	void ShowFoodScrollView(){
		
		Color whiteA = new Color(1f, 1f, 1f, 200f/255f);
		Color white = new Color(1f, 1f, 1f, 1f);

		Arrow_pockle.SetActive(false);
		Arrow_food.SetActive(true);
		PockleScrollView.SetActive(false);
		FoodScrollView.SetActive(true);
		PockleTab.transform.FindChild("Background").GetComponent<UISprite>().color = whiteA;
		FoodTab.transform.FindChild("Background").GetComponent<UISprite>().color = white;
		PockleTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
		FoodTab.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
		
		iTween.MoveTo(PockleTab,iTween.Hash("x",-15,"y",20,"easeType","easeOutQuint","Time",0.4,"islocal",true));
		iTween.MoveTo(FoodTab,iTween.Hash("x",-25,"y",-140,"easeType","easeOutQuint","Time",0.4,"islocal",true));
	}
	
	/// <summary>
	/// No indexes the sheet list, the '/'-split captions and pockleData directly, so each must have
	/// an item at that position.
	/// </summary>
	public void DisplayPockle(int No){
		
		ossanNo = No;
		Debug.Log("ossanNo = " + ossanNo + "を表示");
		
		Detail.SetActive(true);
		PockleScrollView.SetActive(false);
		Arrow_pockle.SetActive(false);
		
		// A new model is made on every call; DeletePockle destroys it.
		pockleNow = Instantiate(pockleModelData) as GameObject;
		
		GetComponent<ChangeTex>().SelectTextureFor2DCamera(pockleNow,ossanNo);
		pockleName = "No." + No + " " + GetPockleName(No);

		Detail.transform.Find("PockleName").gameObject.GetComponent<UILabel>().text = pockleName;
		
		// Without downloaded captions the sheet's Caption is used; otherwise part No of the split
		// string, so that string needs at least No+1 parts.
		if(pockle_caption_data == string.Empty)
			pockleCaption = PockleFile.sheets[0].list[No].Caption;
		else{
			string[] caption_data = pockle_caption_data.Split('/');
			pockleCaption = caption_data[No];
		}
		
		Detail.transform.Find("BaseCaption/PockleCaption").gameObject.GetComponent<UILabel>().text = pockleCaption;
		
		// Points shown are Heart times Love from the sheet row, so 3 and 4 give 12 pt.
		int heart = PockleFile.sheets[0].list[No].Heart * PockleFile.sheets[0].list[No].Love;
		heartPt.GetComponent<UILabel>().text = heart + " pt";
		findPt.GetComponent<UILabel>().text =  GetComponent<DataManager>().pockleData[No] + " 回";

		// The tabs stay hidden until DeletePockle brings them back.
		PockleTab.SetActive(false);
		FoodTab.SetActive(false);
		
		//アナリティクスタグ
		GetComponent<AnalyticsManager>().SendEvent("Zukan","no"+ossanNo,"PockleWacth",1);
		
	}
	
	/// <summary>
	/// Reverses DisplayPockle and has no effect when no model is shown.
	/// </summary>
	public void DeletePockle(){
		if(pockleNow){
			Detail.SetActive(false);
			PockleScrollView.SetActive(true);
			Arrow_pockle.SetActive(true);
			Destroy(pockleNow);
			pockleNow = null;
			Debug.Log("削除");
			
			PockleTab.SetActive(true);
			FoodTab.SetActive(true);
		}
	}

	public string GetPockleName(int No){
		return PockleFile.sheets[0].list[No].Name;
	}
	
	/// <summary>
	/// Channels are on a 0 to 255 scale and divided by 255. Numbers 1 to 7 give fixed colors; any
	/// other gives a random dark color with each channel from 0 to 149.
	/// </summary>
	public void ChangeFrameColor(int No){
		Color color;
		float r = 100f;
		float g = 100f;
		float b = 100f;
		
		switch(No){
			case 1:
				r = 150; g = 190; b = 70;
				break;
			case 2:
				r = 137; g = 39; b = 39;
				break;
			case 3:
				r = 255; g = 195; b = 0;
				break;
			case 4:
				r = 100; g = 178; b = 162;
				break;
			case 5:
				r = 74; g = 146; b = 246;
				break;
			case 6:
				r = 234; g = 90; b = 111;
				break;
			case 7:
				r = 255; g = 153; b = 00;
				break;
			default :
				r = Random.Range(0,150);
				g = Random.Range(0,150);
				b = Random.Range(0,150);
				break;
		}
		color = new Color(r/255f,g/255f,b/255f);
		pockleBackGround.GetComponent<UISprite>().color = color;
	}
	
	void TakePicture(){
		
		// A running timeScale starts a capture. The 0 set by DisplayPictureBtn means the
		// screenshot view is open, so this call restores music, UI, model and banners.
		if(Time.timeScale != 0){
			//オシャレスクショタイム
			BGM.audio.clip = camClip;
			BGM.audio.Play();
			BGM.audio.volume = 1f;
			BGM.audio.loop = false;
			PictureLogo.SetActive(true);
			// The button, tabs and title are hidden and the logo shown before GetScreenshot, so
			// the end-of-frame capture includes the logo but not them.
			btn_screenshot.SetActive(false);
			Tab.SetActive(false);
			Title.SetActive(false);
			GetScreenshot();
			// Time is still running here, so DisplayPictureBtn runs 0.01 s later and only then
			// pauses the game.
			Invoke("DisplayPictureBtn",0.01f);
			GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();	
			GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
	
			//アナリティクスタグ
			GetComponent<AnalyticsManager>().SendEvent("Zukan","no"+ossanNo,"PockleScreenshot",1);
		}
		
		else{
			//元に戻す
			Debug.Log("再開");
			Time.timeScale = 1;
			BGM.audio.clip = bgmClip;
			BGM.audio.Play();
			BGM.audio.volume = 0.2f;
			BGM.audio.loop = true;
			
			ScreenShot.transform.parent.gameObject.SetActive(false);
			// The texture DisplayScreenshot loaded is destroyed here, because a new one is made
			// for each capture.
			Object.Destroy(ScreenShot.GetComponent<UITexture>().mainTexture);
			if(pockleNow) pockleNow.SetActive(true);
			Tab.SetActive(true);
			Title.SetActive(true);
			SelectBannerAd();
			
		}
		
	}
	
	/// <summary>
	/// Shows the screenshot panel, then sets timeScale to 0, which TakePicture reads to know the
	/// next call should restore.
	/// </summary>
	void DisplayPictureBtn(){

		PictureLogo.SetActive(false);
		pockleNow.SetActive(false);
		btn_screenshot.SetActive(true);
		
		ScreenShot.transform.parent.gameObject.SetActive(true);
		
		Time.timeScale = 0;
	}
	
	public void GetScreenshot()
	{
		// The fixed file name means each capture overwrites the last one.
		string fileName = "image.png";
		
		// スクリーンショットを保存
		StartCoroutine(SaveScreenCaptureImage(fileName));
	}
	
	// スクリーンキャプチャーを指定したファイル名で保存するコルーチン
	private IEnumerator SaveScreenCaptureImage(string fileName)
	{
		// デバイス保存用パス
		string filePath = Application.persistentDataPath + "/screenshot/";
		
		// 完成したファイルパスが存在しない場合はディレクトリを作成しておく
		if(!System.IO.Directory.Exists(filePath))
		{
			System.IO.Directory.CreateDirectory(filePath);
		}
		
		// 全てのカメラのレンダリングが完了する時まで待つ
		yield return new WaitForEndOfFrame();
		
		// ファイル保存パスを作る
		filePath += fileName;
		Debug.Log("スクリーンショット保存先 : " + filePath);
		
		// スクリーンキャプチャーを撮る(Texutre2Dが返る)
		Texture2D screenShotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// This runs after waiting for the end of the frame, so ReadPixels copies the fully
		// rendered screen from the bottom-left origin into a texture without alpha.
		screenShotTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenShotTexture.Apply();
		
		// テクスチャーをバイト列とし、それをファイルとして保存
		byte[] imageBytes = screenShotTexture.EncodeToPNG();
		System.IO.File.WriteAllBytes(filePath, imageBytes);
		
		// 得なくなったTexture2Dを破棄
		Object.Destroy(screenShotTexture);
		Debug.Log("スクリーンショットの保存完了");
		
		//スクリーンショットの画像をUITextureで表示する
		ScreenShotImagePath = filePath;
		// The image is read back from disk because screenShotTexture has just been destroyed.
		DisplayScreenshot();
	}
	
	void DisplayScreenshot(){
		Debug.Log("スクリーンショット取得先 = " + ScreenShotImagePath);
		
		byte[] bytes = System.IO.File.ReadAllBytes(ScreenShotImagePath);
		
		Texture2D picture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// LoadImage replaces the texture's contents and size with those of the decoded PNG.
		picture.LoadImage(bytes);
		
		UITexture ScreenShotTexture = ScreenShot.GetComponent<UITexture>();
		
		float ScreenRatio = (float)Screen.width/Screen.height;
		Debug.Log("横比は = " + ScreenRatio);
		
		int TheHeight = 426;
		// Height is fixed at 426 and width follows the screen's aspect ratio; a 1920x1080 screen
		// gives 1.777… and a width of 757.
		int TheWidth = (int)(TheHeight * ScreenRatio);
		
		ScreenShotTexture.SetDimensions(TheWidth,TheHeight);
		ScreenShotTexture.mainTexture = picture;
		
		Debug.Log("表示サイズは横：縦　＝　" + ScreenShotTexture.width + "：" + ScreenShotTexture.height);
		
		// The frame is 30 larger in each dimension, a 15-unit border on every side.
		ScreenShot.transform.FindChild("frame").GetComponent<UISprite>().SetDimensions(ScreenShotTexture.width+30,ScreenShotTexture.height+30);
		
	}
	
	public void ShareImage(){
		
		// Shares the detail-view name with a fixed message, a link and the path of the latest
		// capture.
		SocialConnector.Share(pockleName+" #おじぽっくる 【Android/iPhoneアプリ ちっさいおっさん収集ゲーム】","http://share.example/app",ScreenShotImagePath);

	}

}
