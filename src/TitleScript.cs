/*
 * Title scene controller: it fixes the frame rate at 60 and reads the saved play count. On tap it
 * copies four WebText strings into PlayerPrefs, then plays a one-second closing animation on the
 * transition mark and loads Tutorial on the first play or Main afterwards.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour {

	// プレイ回数（初回チェック用）
	int playCount;

	// 転送マークオブジェクト
	public GameObject transitMark;

	void Awake()
	{
		Debug.Log("タイトルのAwake");
		// ゲームのフレームレートを設定(60FPS)
		Application.targetFrameRate = 60;
		// プレイ回数

		playCount = PlayerPrefs.GetInt("KEY_PLAY_COUNT");
	}

	void Start ()
	{
		Debug.Log("タイトルのStart");
	}
	
	// Tapをされた時に呼ばれる
	void TransitionScean () {

		// ページURL(リンク)
		if(PlayerPrefs.GetString("TEXT_AD") != GetComponent<WebText>().text_ad){
			PlayerPrefs.SetString("TEXT_AD",GetComponent<WebText>().text_ad);
		}	

		// ポイント
		if(PlayerPrefs.GetString("TEXT_POINT") != GetComponent<WebText>().text_point){
			PlayerPrefs.SetString("TEXT_POINT",GetComponent<WebText>().text_point);
		}

		// キャプション
		if(PlayerPrefs.GetString("TEXT_CAPTION") != GetComponent<WebText>().text_caption){
			PlayerPrefs.SetString("TEXT_CAPTION",GetComponent<WebText>().text_caption);
		}

		// テキスト
		if(PlayerPrefs.GetString("TEXT_GOD") != GetComponent<WebText>().text_god){
			PlayerPrefs.SetString("TEXT_GOD",GetComponent<WebText>().text_god);
		}

		// チュートリアルに移行
		if(playCount == 0){
			TransitionTutorial();

		// メインに移行
		}else{
			playCount++;
			PlayerPrefs.SetInt("KEY_PLAY_COUNT",playCount);
			TransitionMain();
		}
	}

	void TransitionTutorial () {
		transitMark.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMark,iTween.Hash("x",0, "y",0, "time",1f, "easetype",iTween.EaseType.easeOutCirc));
		// The load waits the same 1 s as the shrink animation, so the scene switches right as the
		// mark closes.
		Invoke("TransitionTutorial2",1.0f);
	}
	void TransitionTutorial2()
	{
		Application.LoadLevel("Tutorial");
	}

	void TransitionMain ()
	{
		transitMark.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMark,iTween.Hash("x",0, "y",0, "time",1f, "easetype",iTween.EaseType.easeOutCirc));
		Invoke("TransitionMain2",1.0f);
	}
	void TransitionMain2()
	{
		Application.LoadLevel("Main");
	}

	/// <summary>
	/// Opens a fixed external page in the system browser.
	/// </summary>
	void OpenMivanixSite()
	{
		Application.OpenURL("http://studio.example/");
	}
}
