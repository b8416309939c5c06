using UnityEngine;

/// <summary>
/// The tutorial's story: each step of TutorialTouchObj shows its own rows of sheet 0, and the last
/// step saves the first play and goes to Main through the transition mask.
/// </summary>
public class TutorialScript : MonoBehaviour {

	// 転送マークオブジェクト
	public GameObject transitMark;

	// タップを教える手
	public GameObject hand;
	public bool isHandTutorial = true;

	bool isGetAllHeart;

	void Start ()
	{
		ShowText(0,3);
		GetComponent<TutorialTouchObj>().POCKLE.SendMessage("Move");
	}

	void Update ()
	{
		// 手のヒントはPockleの上に出す
		hand.SetActive(isHandTutorial);
		if(isHandTutorial){
			hand.transform.position = GetComponent<TutorialTouchObj>().POCKLE.transform.position + Vector3.up * 1.5f;
		}
	}

	// 表示中の文章を止めて次の文章を出す
	void ShowText (int start, int end)
	{
		GetComponent<TextManager>().IsShowingText = false;
		GetComponent<TextManager>().DisplayText(start,end);
	}

	public void PickPockle_1 ()
	{
		ShowText(10,13);
	}

	public void PickPockle_2 ()
	{
		ShowText(20,22);
	}

	public void PickPockle_3 ()
	{
		ShowText(30,33);
	}

	public void Found2ndPockle ()
	{
		ShowText(40,43);
	}

	public void CompleteMission ()
	{
		ShowText(50,53);
	}

	// ハートを全部集めたらチュートリアル終了(最後の文章でメインへ)
	public void GetAllHeart ()
	{
		if(isGetAllHeart){
			return;
		}
		isGetAllHeart = true;
		PlayerPrefs.SetInt("KEY_PLAY_COUNT",1);
		PlayerPrefs.Save();
		ShowText(60,63);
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
}
