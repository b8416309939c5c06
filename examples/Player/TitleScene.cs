using System;
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Title: Common (TitleScript, WebText, ChangeTex), a scrolling background, characters walking on
	/// a stage above the FLOOR trigger. WebText reads from the base URL that WEBTEXT_URL names.
	/// </summary>
	static void Title() {
		GameObject ui = UIRoot();
		GameObject common = Obj("Common");
		Dresser(common);
		common.AddComponent<TitleScript>().transitMark = Mask(ui);
		WebText web = common.AddComponent<WebText>();
		string site = Environment.GetEnvironmentVariable("WEBTEXT_URL");
		if (!string.IsNullOrEmpty(site)) {
			site = site.TrimEnd('/') + "/";
			web.url_android_ad = site + "ad.txt";
			web.url_android_point = site + "point.txt";
			web.url_android_caption = site + "caption.txt";
			web.url_android_god = site + "god.txt";
		}

		MainCamera(null, 0, 10, 0, 90, 5);
		GameObject background = Obj("Background", null, 0, -20, 0);
		background.AddComponent<Renderer>().sharedMaterial = Mat("title_bg");
		background.AddComponent<UVScroll>();
		Box(Obj("Ground", null, 0, -0.5f, 0), 12, 1, 8);
		Box(Obj("FLOOR", null, 0, -6, 0), 40, 2, 40, true);

		GameObject stage = Obj("Stage");
		int[] numbers = { 3, 12, 25 };
		for (int i = 0; i < numbers.Length; i++) {
			GameObject pockle = Model("TitlePockle" + numbers[i], stage, i * 3 - 3, 0.5f, 0);
			pockle.AddComponent<CharacterController>();
			pockle.AddComponent<TitleCharacterMotion>().myPockleNo = numbers[i];
		}
	}
}
