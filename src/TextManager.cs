/*
 * Shows scripted dialogue rows from a sheet of NovelFile with a typewriter reveal. DisplayText
 * opens the panel and calls NextText, which runs the row's method, sets the speaker's name plate
 * and box position, and starts the reveal. Update then adds one character every 0.05 s and
 * advances textNo once the line is complete. Later NextText calls either finish the current line
 * at once or load the next row, closing the panel past endNo or on an empty text.
 */
using UnityEngine;

public class TextManager : MonoBehaviour {
	public Entity_Tutorial NovelFile;		//読み込むデータの名前

	public GameObject NovelPanel;
	public GameObject NovelName_satoko;
	public GameObject NovelName_pockle;
	public GameObject NovelText;
	public GameObject NovelBackground;
	public GameObject NovelArrow;

	public int startNo;
	public int textNo;				//表示するテキスト段数
	public int endNo;				//表示するテキストの最大段数
	public string nextName;
	public string nextText;
	public string nextMethod;
	public int textLength;			//現在の表示文字数

	public bool IsShowingText;		//テキストを表示中かどうか
	private float timer;

	public int sheetNo;

	void Awake(){
		// Any other scene leaves sheetNo unchanged.
		if(Application.loadedLevelName == "Tutorial"){
			//タイトル時
			sheetNo = 0;
		}else if(Application.loadedLevelName == "Main"){
			//メイン
			sheetNo = 1;
		}else if(Application.loadedLevelName == "Shop"){
			//ショップ
			sheetNo = 2;
		}
		NovelPanel.SetActive(false);
	}

	void Update(){
		if(IsShowingText){
			timer += Time.deltaTime;
			// At most one character appears per frame, so about 20 per second at 60 FPS.
			// textLength is raised before Substring, so the first tick shows one character.
			if(timer > 0.05f){
				textLength ++;
				NovelText.GetComponent<UILabel>().text = nextText.Substring(0,textLength);
				timer = 0;
				if(textLength >= nextText.Length){
					//1文入力したらやじるし点滅
					if(nextName != "tutorial"){
						NovelArrow.SetActive(true);
					}
					IsShowingText = false;
					textNo ++;
				}
			}
		}
	}

	/// <summary>
	/// The range is inclusive. DisplayText(240,241) shows rows 240 and 241, and the following
	/// NextText closes the panel.
	/// </summary>
	public void DisplayText(int _start,int _end){
		startNo = _start;
		//表示するテキストを変更
		textNo = _start;
		endNo = _end;
		IsShowingText = false;
		NovelPanel.SetActive(true);
		NextText();
	}

	//次のテキスト
	public void NextText(){
		if(textNo < endNo + 1){
			NovelArrow.SetActive(false);
			iTween.MoveBy(NovelArrow,iTween.Hash("y",-0.03f,"easeType","easeOutQuad","loopType","pingPong","Time",0.35f));
			// While a line is still revealing, the call only moves textLength to the end so the
			// next tick completes it; textNo is not advanced here.
			if(!IsShowingText){
				//インポートした次の文章
				if(textNo != startNo){
					NovelPanel.audio.Play ();
				}
				NovelText.GetComponent<UILabel> ().text = string.Empty;
				nextMethod = NovelFile.sheets[sheetNo].list[textNo].Method;
				// SendMessage runs the named method on this GameObject's components before the
				// row's name and text are applied.
				if(nextMethod != string.Empty){
					SendMessage(nextMethod);
				}
				nextName = NovelFile.sheets[sheetNo].list[textNo].Name;
				ChangeNovelName();
				nextText = NovelFile.sheets[sheetNo].list[textNo].Text;
				if(nextName == "tutorial"){
					//一旦横いっぱいに
					TextPos(2);
				}else if(nextName == "サトコ" || nextName == "神ぽっくる" || nextName == "？？？？"){
					//トーク時
					TextPos(1);
				}else{
					//ナレーション時
					TextPos(0);
				}
				if(nextText == string.Empty){
					//テキスト終了
					CloseText();
				}else{
					//テキスト取得
					textLength = 0;
					// Setting textLength one below the length makes the next Update tick show the
					// whole line at once; a 10-character line goes from 9 to 10.
					if(nextName == "tutorial"){
						textLength = nextText.Length - 1;
					}
					IsShowingText = true;
				}
			}else{
				//表示中ならすぐ文章表示
				textLength = nextText.Length - 1;
			}
		}else{
			//入力された最後の文章を表示したなら閉じる
			CloseText();
		}
	}

	//テキスト位置
	public void TextPos(int tutorial){
		// Modes 0 and 1 enable the collider on the scene object named Novel and mode 2 disables
		// it; any other value changes nothing.
		switch (tutorial) {
		case 0://ナレーション時
			NovelPanel.transform.FindChild("NovelBox").transform.localPosition = new Vector3(0,0,0);
			GameObject.Find("Novel").collider.enabled = true;
			break;
		case 1://会話時
			NovelPanel.transform.FindChild("NovelBox").transform.localPosition = new Vector3(0,-230,0);
			GameObject.Find("Novel").collider.enabled = true;
			break;
		case 2://横いっぱい
			NovelPanel.transform.FindChild("NovelBox").transform.localPosition = new Vector3(0,+230,0);
			GameObject.Find("Novel").collider.enabled = false;
			break;
		}
	}

	//テキスト表示名前変更
	private void ChangeNovelName(){
		if(nextName == "サトコ"){
			NovelName_satoko.SetActive(true);
			NovelName_pockle.SetActive(false);
			NovelBackground.GetComponent<UISprite>().spriteName = "novel_window1";
		}else if(nextName == "神ぽっくる"){
			NovelName_satoko.SetActive(false);
			NovelName_pockle.SetActive(true);
			NovelName_pockle.GetComponent<UISprite>().spriteName = "novel_name2";
			NovelBackground.GetComponent<UISprite>().spriteName = "novel_window2";
		}else if(nextName == "？？？？"){
			NovelName_satoko.SetActive(false);
			NovelName_pockle.SetActive(true);
			NovelName_pockle.GetComponent<UISprite>().spriteName = "novel_name2-2";
			NovelBackground.GetComponent<UISprite>().spriteName = "novel_window2";
		}else{
			//メッセージ表示
			NovelName_satoko.SetActive(false);
			NovelName_pockle.SetActive(false);
			NovelBackground.GetComponent<UISprite>().spriteName = "novel_window3";
		}
	}

	//テキスト終了時
	private void CloseText(){
		textLength = 0;
		textNo = 0;
		endNo = 0;
		NovelPanel.SetActive(false);
	}

	//メッセージ直接入力
	public void DirectDeisplayText(string text){
		// Empty text is ignored, and a call made while a line is revealing does nothing. The text
		// always uses the second speaker's plate and the talk layout, and Update still increments
		// textNo when it finishes.
		if(text != string.Empty){
			NovelPanel.SetActive(true);
			//表示中ならまた押したら強制的に終了
			if(!IsShowingText){
				NovelText.GetComponent<UILabel> ().text = string.Empty;
				nextName = "神ぽっくる";
				ChangeNovelName();
				nextText = text;
				//データ取得
				TextPos(1);
				if(nextText == string.Empty){
					//テキスト終了
					CloseText();
				}else{
					//テキスト取得
					textLength = 0;
					if(nextName == "tutorial"){
						textLength = nextText.Length - 1;
					}
					IsShowingText = true;
				}
			}
		}
	}
}
