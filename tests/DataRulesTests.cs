/*
 * Checks on bare objects that RandamPockleNo draws only from numbers saved as caught below 36,
 * returning 1 when none is saved, and that GodFloatSky bobs around its placed height.
 */
using System;
using UnityEngine;
using Xunit;

public class DataRulesTests : PlayerTest {
	static GameObject Common() {
		var common = new GameObject("Common");
		common.AddComponent<DataManager>();
		return common;
	}

	[Fact]
	public void RandomNumberIsOneOfTheCaughtOnesBelow36() {
		Assert.Equal(1, Common().GetComponent<DataManager>().RandamPockleNo());
		PlayerPrefs.SetInt("KEY_POCKLE_7", 2);
		PlayerPrefs.SetInt("KEY_POCKLE_20", 1);
		PlayerPrefs.SetInt("KEY_POCKLE_36", 1);
		DataManager data = Common().GetComponent<DataManager>();
		for (int i = 0; i < 200; i++) Assert.Contains(data.RandamPockleNo(), new[] { 7, 20 });
	}

	[Fact]
	public void GodFloatsAroundWhereItWasPut() {
		var god = new GameObject("pockle36");
		god.transform.position = new Vector3(0, 4, 0);
		god.AddComponent<GodFloatSky>().floatValue = 0.1f;
		float low = 4, high = 4;
		for (int i = 0; i < 400; i++) {
			Host.Step();
			low = Math.Min(low, god.transform.position.y);
			high = Math.Max(high, god.transform.position.y);
		}
		// The bounds allow 0.01 either side of 4 ± floatValue: with 0.1 the lowest point is 3.9
		// and the highest 4.1.
		Assert.InRange(low, 3.89f, 3.91f);
		Assert.InRange(high, 4.09f, 4.11f);
	}
}
