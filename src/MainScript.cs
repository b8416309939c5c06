/*
 * Shows the main screen's banner ad and leaves for the picture book or shop. CloseMask stores the
 * target scene, shows the mask, shrinks it over 0.8 seconds, hides both banners, and loads the
 * scene after the same 0.8 seconds.
 */
using UnityEngine;

/// <summary>
/// Main screen: its banner, and the buttons to the picture book and the shop.
/// </summary>
public class MainScript : MonoBehaviour {

	// トランジションマークオブジェクト
	public GameObject transitMask;

	string nextScene;

	// バナー広告(課金ユーザーには出さない)
	public void SelectBannerAd ()
	{
		if (PlayerPrefs.GetInt("KEY_PURCHASE_USER") != 0) {
			return;
		}
		int bannerNo = GetComponent<DataManager>().adMainBannerNo;
		if (bannerNo == 10) {
			// Integer Random.Range excludes its upper bound, so 10 picks banner 1 or 2.
			bannerNo = Random.Range(1, 3);
		}
		AdManager ad = GameObject.Find("Ad").GetComponent<AdManager>();
		if (bannerNo == 1) {
			ad.ShowBanner();
		} else if (bannerNo == 2) {
			ad.ShowBannerAppC();
		}
	}

	void TransitionZukan ()
	{
		CloseMask("Zukan");
	}

	void TransitionShop ()
	{
		CloseMask("Shop");
	}

	// 画面を暗転してからシーン移動
	void CloseMask (string scene)
	{
		nextScene = scene;
		transitMask.transform.parent.gameObject.SetActive(true);
		iTween.ScaleTo(transitMask,iTween.Hash("x",0,"y",0,"time",0.8f,"easetype",iTween.EaseType.linear));
		Invoke("LoadNextScene",0.8f);
		GameObject.Find("Ad").GetComponent<AdManager>().HideBanner();
		GameObject.Find("Ad").GetComponent<AdManager>().HideBannerAppC();
	}

	void LoadNextScene ()
	{
		Application.LoadLevel(nextScene);
	}
}
