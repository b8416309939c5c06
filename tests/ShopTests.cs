/*
 * Drives the Shop scene through the PlayerTest harness and checks its dialogue, point display,
 * sold-out markers and the PlayerPrefs it writes. Each test seeds PlayerPrefs, opens the scene
 * with Play, then chains more Play calls that pass null instead of a scene name, with command
 * strings such as wait, click, send and key. Results are read back through Text, Find,
 * Application.loadedLevelName and the log string that Play returns.
 */
using UnityEngine;
using Xunit;

public class ShopTests : PlayerTest {
	static string Dialogue() { return Text("NovelBox/Text"); }

	/// <summary>
	/// An item counts as sold out only when both the SoldOut sprite is enabled and its background
	/// is darkened to a red channel below 0.5, so a marker on a normally lit item fails the check.
	/// </summary>
	static bool SoldOut(string item) {
		return Find<UISprite>(item + "/SoldOut").enabled && Find<UISprite>(item + "/Background").color.r < 0.5f;
	}

	[Fact]
	public void ItemsAnswerOwnedShortOrConfirmAndTheExchangeIsSaved() {
		// With 350 points and compass rank 1, compass1 is already owned, compass2 costs 300 and
		// can be afforded, and compass3 is used for the case where points are short.
		PlayerPrefs.SetInt("KEY_POINT", 350);
		PlayerPrefs.SetInt("KEY_COMPASS_RANK", 1);
		Play("Shop", "wait 3");
		Assert.Equal("よく来たな。ポイントとアイテムを交換してやろう。", Dialogue());
		Assert.Equal("350pt", Text("Point"));
		Assert.True(SoldOut("compass1"));
		Assert.False(SoldOut("compass2"));

		Play(null, "click compass1", "wait 3");
		Assert.Equal("ブロンズコンパス。新しいぽっくるの場所がわかる。", Dialogue());
		// The clicked item is enlarged to 1.1 on x, compared within 0.001.
		Assert.Equal(1.1f, GameObject.Find("compass1").transform.localScale.x, 0.001f);
		Play(null, "send Common NextText", "wait 2");
		Assert.Equal("それはもう持っておるぞ。", Dialogue());

		Play(null, "click compass3", "wait 3", "send Common NextText", "wait 2");
		Assert.Equal("ポイントが足りないようじゃな。", Dialogue());
		// The confirm panel, named ConfirmExchnage in the scene, does not open when the item can't
		// be afforded.
		Assert.False(GameObject.Find("ConfirmExchnage"));

		Play(null, "click compass2", "wait 3", "send Common NextText", "wait 2");
		Assert.Equal("交換できるぞ。交換するか？", Dialogue());
		Assert.Equal("300pt", Text("ConfirmExchnage/Item/Price"));
		Assert.Equal("item_compass2", Find<UISprite>("ConfirmExchnage/Item/Background").spriteName);
		// Two Escapes with the panel open leave the scene in Shop and bring back the greeting,
		// unlike the single Escape in EscapeGoesToMainAndTheButtonToZukan.
		Play(null, "key Escape", "key Escape", "wait 3");
		Assert.False(GameObject.Find("ConfirmExchnage"));
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.Equal("よく来たな。ポイントとアイテムを交換してやろう。", Dialogue());

		Play(null, "click compass2", "wait 3", "send Common NextText", "wait 2");
		// Traced exchange: 350 - 300 leaves 50 points, compass rank goes from 1 to 2, and an
		// analytics line is logged.
		Assert.Contains("Analytics: Shop Lv0 Compass2 1", Play(null, "send Common ExchangeItem"));
		Assert.Equal("50pt", Text("Point"));
		Assert.Equal(50, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_COMPASS_RANK"));
		Assert.True(SoldOut("compass2"));
		Assert.False(GameObject.Find("ConfirmExchnage"));

		// wand1 uses up the remaining 50 points, leaving 0, and sets both the wand rank and the
		// wand-first flag to 1.
		Play(null, "send Common ShowWand", "click wand1", "wait 3", "send Common NextText", "wait 2", "send Common ExchangeItem");
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_WAND_RANK"));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_WAND_FIRST"));
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_POINT"));
	}

	[Fact]
	public void TabsTheGodAndThePurchaseMessagesSpeak() {
		// TEXT_GOD is slash-separated with "zero" at index 0, so 20 draws that all parse to 1..20
		// show RandomSpeak never picks entry 0.
		PlayerPrefs.SetString("TEXT_GOD", "zero/1/2/3/4/5/6/7/8/9/10/11/12/13/14/15/16/17/18/19/20");
		Play("Shop", "wait 3", "send Common ShowWand");
		Assert.False(GameObject.Find("CompassBox"));
		// CompassBox is inactive after ShowWand, so GameObject.Find misses it and it is reached
		// through the UI Root transform instead.
		Assert.Equal(0.7f, Find<Transform>("UI Root").Find("CompassBox").localScale.x);
		Assert.Equal(2, Find<UISprite>("WandTab/Background").depth);
		Assert.Equal(-25, GameObject.Find("WandTab").transform.localPosition.x);

		for (int i = 0; i < 20; i++) {
			Play(null, "send Common RandomSpeak", "wait 1");
			Assert.InRange(int.Parse(Dialogue()), 1, 20);
		}
		Play(null, "send Common MessageForPurchase", "wait 1");
		Assert.Equal("購入ありがとう！", Dialogue());
		Play(null, "send Common MessageForPurchase3Times", "wait 1");
		Assert.Equal("3回も購入してくれたのか！", Dialogue());
	}

	[Fact]
	public void EscapeGoesToMainAndTheButtonToZukan() {
		// Each scene change is checked 0.8 seconds after its trigger.
		Play("Shop", "wait 1", "key Escape", "wait 0.8");
		Assert.Equal("Main", Application.loadedLevelName);
		Play("Shop", "wait 1", "send Common TransitionZukan", "wait 0.8");
		Assert.Equal("Zukan", Application.loadedLevelName);
	}
}
