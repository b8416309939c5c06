/*
 * Builds the shop scene: Common with ShopScript, the dialogue and the point label, two tabs, a box
 * of three items for each category, and the hidden exchange confirmation. Items fills each box and
 * returns its three items, which Shop hands to ShopScript's rank fields.
 */
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Shop: Common with ShopScript and the dialogue, the compass and wand boxes with three items
	/// each, their tabs, the exchange confirmation and the point label.
	/// </summary>
	static void Shop() {
		GameObject ui = UIRoot();
		GameObject common = Obj("Common");
		ShopScript shop = common.AddComponent<ShopScript>();
		Novel(common, ui);
		common.AddComponent<DataManager>().pointLabel = Label("Point", ui, 500, 320).gameObject;
		common.AddComponent<AnalyticsManager>();

		shop.transitMask = Mask(ui);
		shop.CompassTab = Obj("CompassTab", ui, -600, 20);
		Sprite("Background", shop.CompassTab);
		shop.WandTab = Obj("WandTab", ui, -600, -140);
		Sprite("Background", shop.WandTab);
		shop.CompassBox = Obj("CompassBox", ui);
		shop.WandBox = Obj("WandBox", ui);
		// Compass items are category 1 with dialogue numbers 10, 20 and 30; wand items are
		// category 2 with 40, 50 and 60.
		GameObject[] compass = Items(common, shop.CompassBox, "compass", 1, new[] { "ブロンズコンパス", "シルバーコンパス", "ゴールドコンパス" }, new[] { 100, 300, 1000 }, 10);
		GameObject[] wand = Items(common, shop.WandBox, "wand", 2, new[] { "木の杖", "銀の杖", "金の杖" }, new[] { 50, 200, 800 }, 40);
		shop.compass1 = compass[0];
		shop.compass2 = compass[1];
		shop.compass3 = compass[2];
		shop.wand1 = wand[0];
		shop.wand2 = wand[1];
		shop.wand3 = wand[2];

		shop.ConfirmExchnage = Obj("ConfirmExchnage", ui);
		GameObject item = Obj("Item", shop.ConfirmExchnage);
		Label("Price", item, 0, -80);
		Sprite("Background", item);
		shop.ConfirmExchnage.SetActive(false);
	}

	/// <summary>Three items of one category, ranks 1 to 3, each knowing the other two.</summary>
	static GameObject[] Items(GameObject common, GameObject box, string kind, int category, string[] names, int[] prices, int novelNo) {
		var items = new GameObject[3];
		// All three items are built before any SelectItem links them, since each link needs the
		// other two. They stand at x -300, 0 and 300.
		for (int i = 0; i < 3; i++) {
			items[i] = Obj(kind + (i + 1), box, i * 300 - 300, 0);
			Box(items[i], 250, 300, 10);
			Sprite("Background", items[i]).spriteName = "item_" + kind + (i + 1);
			Sprite("SoldOut", items[i]).enabled = false;
		}
		for (int i = 0; i < 3; i++) {
			SelectItem select = items[i].AddComponent<SelectItem>();
			select.COMMON = common;
			select.thisName = names[i];
			select.thisPrice = prices[i];
			select.thisNovelNo = novelNo + i * 10;
			select.thisCategory = category;
			select.thisRank = i + 1;
			// item1 and item2 are the next two ranks around the ring: for rank 3 (i 2), item1 is
			// rank 1 and item2 is rank 2.
			select.item1 = items[(i + 1) % 3];
			select.item2 = items[(i + 2) % 3];
		}
		return items;
	}
}
