/*
 * Covers the Zukan scene: which entries and foods appear as caught from the KEY_POCKLE_n prefs,
 * the detail view and its draggable model, the screenshot flow, and the exits to Shop and Main.
 * Book reaches the ZukanScript on the Common object. Tests that open the scene a second time load
 * Empty through Host first.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ZukanTests : PlayerTest {
	static ZukanScript Book { get { return Find<ZukanScript>("Common"); } }

	[Fact]
	public void EntriesShowWhatWasCaughtAndTheRateIsCutDown() {
		// Entries 1 to 17 are caught, entry 5 with a count of 1 and the rest with 2; only entry 5
		// gets the New marker, and the unset entry 18 has an empty name and no model.
		for (int n = 1; n <= 17; n++) PlayerPrefs.SetInt("KEY_POCKLE_" + n, n == 5 ? 1 : 2);
		PlayerPrefs.SetInt("KEY_LEVEL", 10);
		string log = Play("Zukan", "wait 0.1");
		Assert.Contains("Ad: ShowBanner", log);
		Assert.Equal("47%", Text("CompleteLevel"));
		Assert.Equal("No.005", Text("Entry5/Number"));
		Assert.Equal("リトル", Text("Entry5/Name"));
		Assert.True(GameObject.Find("Entry5/New"));
		Assert.False(GameObject.Find("Entry6/New"));
		Assert.Equal("pockle6", Find<Renderer>("Entry6/Model/BODY").material.mainTexture.name);
		Assert.Equal("", Text("Entry18/Name"));
		Assert.False(GameObject.Find("Entry18/Model"));

		Play(null, "send Common ShowFoodScrollView");
		Assert.False(GameObject.Find("PockleScrollView"));
		Assert.Equal(2, Find<UISprite>("FoodTab/Background").depth);
		Assert.Equal("おにぎり", Text("Food2/Name"));
		Assert.True(Find<Food>("Food2/Model").enabled);
		// A food not yet found shows the placeholder name and a disabled Food component.
		Assert.Equal("？？？", Text("Food3/Name"));
		Assert.False(Find<Food>("Food3/Model").enabled);

		Host.LoadScene("Empty");
		// With the purchase-user flag set, no ad lines are logged.
		PlayerPrefs.SetInt("KEY_PURCHASE_USER", 1);
		Assert.DoesNotContain("Ad:", Play("Zukan", "wait 0.1"));
	}

	[Fact]
	public void ACaughtEntryOpensItsDetailAndTheModelTurnsWhileDragged() {
		// Entry 5 is caught with a count of 3, shown later as the find count; Entry7 is not set,
		// so clicking it opens no detail.
		PlayerPrefs.SetInt("KEY_POCKLE_5", 3);
		Play("Zukan", "wait 0.1", "click Entry7");
		Assert.False(GameObject.Find("Detail"));
		Play(null, "click Entry5");
		Assert.Equal("No.5 リトル", Text("PockleName"));
		Assert.Equal("とても小さくて見のがしやすい。", Text("PockleCaption"));
		Assert.Equal("6 pt", Text("HeartPt"));
		Assert.Equal("3 回", Text("FindPt"));
		Assert.False(GameObject.Find("PockleTab"));

		// A 500 drag turns the model to 352 degrees, and within 0.5 seconds it turns back to
		// between 0 and 1.01.
		Play(null, "drag BODY 500");
		Transform model = GameObject.Find("PockleModel(Clone)").transform;
		Assert.Equal(352, model.eulerAngles.y, 0.01f);
		Play(null, "wait 0.5");
		Assert.InRange(model.eulerAngles.y, 0, 1.01f);

		Play(null, "key Escape");
		// Escape destroys the model, and Unity's bool conversion is false for a destroyed object.
		Assert.False(model.gameObject);
		Assert.True(GameObject.Find("PockleScrollView"));
		Assert.True(GameObject.Find("PockleTab"));

		// Frame color 1 is (150, 190, 70)/255, while color 9 is darker than 150/255 in every
		// channel.
		Book.ChangeFrameColor(1);
		Assert.Equal(new Color(150 / 255f, 190 / 255f, 70 / 255f).ToString(), Find<UISprite>("UI Root/Background").color.ToString());
		Book.ChangeFrameColor(9);
		Color dark = Find<UISprite>("UI Root/Background").color;
		Assert.True(dark.r < 150 / 255f && dark.g < 150 / 255f && dark.b < 150 / 255f);

		Host.LoadScene("Empty");
		// TEXT_CAPTION is slash-separated, and entry 5 takes index 5.
		PlayerPrefs.SetString("TEXT_CAPTION", "0/1/2/3/4/web caption five");
		Play("Zukan", "wait 0.1", "click Entry5");
		Assert.Equal("web caption five", Text("PockleCaption"));
	}

	[Fact]
	public void ScreenshotIsSavedPreviewedSharedAndResumed() {
		PlayerPrefs.SetInt("KEY_POCKLE_2", 1);
		Play("Zukan", "wait 0.1", "click Entry2");
		string log = Play(null, "send Common TakePicture", "wait 0.1");
		// The shot is saved under persistentDataPath/screenshot/image.png at width 1280, previewed
		// at 757 by 426 in a 787-wide frame, with time paused and the model hidden.
		string file = Path.Combine(Application.persistentDataPath, "screenshot", "image.png");
		Assert.Contains("スクリーンショット保存先 : " + file, log);
		var saved = new Texture2D(1, 1, TextureFormat.RGB24, false);
		Assert.True(saved.LoadImage(File.ReadAllBytes(file)));
		Assert.Equal(1280, saved.width);
		UITexture preview = Find<UITexture>("ScreenShot");
		Assert.Equal(757, preview.width);
		Assert.Equal(426, preview.height);
		Assert.Equal(787, Find<UISprite>("ScreenShot/frame").width);
		Assert.Equal(0, Time.timeScale);
		Assert.False(GameObject.Find("PockleModel(Clone)"));

		log = Play(null, "send Common ShareImage");
		Assert.Contains("Share: No.2 エルンスト #", log);
		Assert.Contains("| http://share.example/app | " + file, log);

		// A second TakePicture closes the preview, restores the time scale and the model, and
		// shows the banner again.
		log = Play(null, "send Common TakePicture");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("ScreenShotView"));
		Assert.True(GameObject.Find("PockleModel(Clone)"));
		Assert.Contains("Ad: ShowBanner", log);

		// Escape while the preview is open and then TakePicture leaves the model hidden with the
		// Tab showing.
		Play(null, "send Common TakePicture", "wait 0.1", "key Escape", "send Common TakePicture");
		Assert.False(GameObject.Find("PockleModel(Clone)"));
		Assert.True(GameObject.Find("Tab"));
	}

	[Fact]
	public void EscapeAndTheButtonsLeaveForShopAndMain() {
		// Escape twice from the food view leaves the scene in Zukan with the pockle list showing;
		// only the next Escape goes to Main.
		Play("Zukan", "wait 1", "send Common ShowFoodScrollView", "key Escape", "key Escape", "wait 0.8");
		Assert.True(GameObject.Find("PockleScrollView"));
		Assert.Equal("Zukan", Application.loadedLevelName);
		Play(null, "key Escape", "wait 0.8");
		Assert.Equal("Main", Application.loadedLevelName);
		Play("Zukan", "wait 1", "send Common TransitionShop", "wait 0.8");
		Assert.Equal("Shop", Application.loadedLevelName);
	}
}
