/*
 * Builds the picture book scene: Common with ZukanScript, ads, textures and analytics; the header
 * labels and tabs; a scroll view of 36 character entries and one of six foods; the detail view
 * with its screenshot preview; and a separate camera for the rotating detail model. The transition
 * mask starts shown, unlike in the main and shop scenes.
 */
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Zukan (the picture book): Common with ZukanScript, the 36 entries and the foods in two scroll
	/// views, the detail view, the screenshot preview, and the camera named Camera that shows the
	/// detail model.
	/// </summary>
	static void Zukan() {
		GameObject ui = UIRoot();
		GameObject common = Obj("Common");
		ZukanScript book = common.AddComponent<ZukanScript>();
		common.AddComponent<DataManager>().adZukanBannerNo = 1;
		Dresser(common);
		common.AddComponent<AnalyticsManager>();
		Obj("Ad").AddComponent<AdManager>();

		book.PockleFile = Load<Entity_Pockle>("Entity_Pockle.json");
		book.transitMask = Mask(ui, true);
		book.BGM = Obj("BGM");
		book.BGM.AddComponent<AudioSource>();
		Sounds(book);
		book.Title = Label("Title", ui, 0, 320).gameObject;
		book.CompleteLevel = Label("CompleteLevel", ui, 500, 320).gameObject;
		book.pockleBackGround = Sprite("Background", ui).gameObject;
		book.Tab = Obj("Tab", ui, -600, 0);
		book.PockleTab = Obj("PockleTab", book.Tab);
		Sprite("Background", book.PockleTab);
		book.FoodTab = Obj("FoodTab", book.Tab);
		Sprite("Background", book.FoodTab);
		book.Arrow_pockle = Obj("Arrow_pockle", ui);
		book.arrowLeft_pockle = Sprite("Left", book.Arrow_pockle, -580).gameObject;
		book.arrowRight_pockle = Sprite("Right", book.Arrow_pockle, 580).gameObject;
		book.Arrow_food = Obj("Arrow_food", ui);
		book.arrowLeft_food = Sprite("Left", book.Arrow_food, -580).gameObject;
		book.arrowRight_food = Sprite("Right", book.Arrow_food, 580).gameObject;

		book.PockleScrollView = Obj("PockleScrollView", ui);
		for (int n = 1; n <= 36; n++) {
			// Entries step 200 pixels apart, from x -300 for number 1 to 6700 for number 36. Each
			// PushBtn knows Common and its own number.
			GameObject entry = Obj("Entry" + n, book.PockleScrollView, n * 200 - 500, 0);
			PushBtn button = entry.AddComponent<PushBtn>();
			button.COMMON = common;
			button.PockleNo = n;
			entry.AddComponent<SetZukan>();
			Box(entry, 180, 300, 10);
			Label("Number", entry, 0, -120);
			Label("Name", entry, 0, -140);
			Sprite("New", entry, 60, 120);
			Model("Model", entry).AddComponent<PockleAttachTex>();
		}
		book.FoodScrollView = Obj("FoodScrollView", ui);
		string[] foods = { "クッキー", "おにぎり", "プリン", "ケーキ", "すし", "ステーキ" };
		for (int i = 0; i < foods.Length; i++) {
			GameObject entry = Obj("Food" + (i + 1), book.FoodScrollView, i * 250 - 500, 0);
			// Each food entry starts with an unknown name, the locked material and its Food marker
			// disabled.
			Label("Name", entry, 0, -140).text = "？？？";
			GameObject model = Obj("Model", entry);
			model.AddComponent<Renderer>().sharedMaterial = Mat("locked");
			FoodAttachTex food = model.AddComponent<FoodAttachTex>();
			food.foodName = foods[i];
			// Food levels step by 6 from 4, giving 4, 10, 16, 22, 28 and 34 for the six foods.
			food.foodLevel = 4 + i * 6;
			food.foodMat = Mat("food" + (i + 1));
			model.AddComponent<Food>().enabled = false;
		}

		book.Detail = Obj("Detail", ui);
		Label("PockleName", book.Detail, 0, 300);
		Label("PockleCaption", Sprite("BaseCaption", book.Detail, 0, -250).gameObject);
		book.heartPt = Label("HeartPt", book.Detail, 400, 100).gameObject;
		book.findPt = Label("FindPt", book.Detail, 400, 50).gameObject;
		book.btn_screenshot = Sprite("ScreenshotButton", book.Detail, 500, -300).gameObject;
		book.PictureLogo = Sprite("PictureLogo", ui, 0, 300).gameObject;
		book.ScreenShot = Add<UITexture>("ScreenShot", Obj("ScreenShotView", ui)).gameObject;
		Sprite("frame", book.ScreenShot);

		// This camera draws only layer 9. It looks along +z from 10 units in front, at the BODY
		// collider's centre height 0.5, with a 1.5-unit half height.
		GameObject cam = Obj("Camera", null, 0, 0.5f, -10);
		cam.AddComponent<Camera>().orthographicSize = 1.5f;
		cam.camera.cullingMask = 1 << 9;
		GameObject model3D = Model("PockleModel");
		model3D.layer = 9;
		// Obj copies a parent's layer only when the child is made. BODY was made while its model
		// was still on layer 0, so it needs its own change to layer 9.
		model3D.transform.Find("BODY").gameObject.layer = 9;
		model3D.AddComponent<RotateObj>();
		book.pockleModelData = Prefab(model3D);
	}
}
