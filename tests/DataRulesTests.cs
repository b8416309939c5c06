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
	public void PointsAreSavedAndShown() {
		PlayerPrefs.SetInt("KEY_POINT", 50);
		GameObject common = Common();
		var label = new GameObject("Point").AddComponent<UILabel>();
		DataManager data = common.GetComponent<DataManager>();
		data.pointLabel = label.gameObject;
		data.RemovePoint(20);
		data.RenewPointInfo();
		Assert.Equal("30pt", label.text);
		Assert.Equal(30, Common().GetComponent<DataManager>().nowPoint);
	}

	[Fact]
	public void SpawnCreditComesBackWithTheTimeAway() {
		PlayerPrefs.SetFloat("KEY_COUNT_UP", 20);
		PlayerPrefs.SetString("lastTimeData", (DateTime.UtcNow.Ticks - 100 * TimeSpan.TicksPerSecond).ToString());
		GameObject common = Common();
		common.AddComponent<ApperPockle>().active_ossans = new GameObject[4];
		common.AddComponent<ItemManager>();
		common.AddComponent<TimeManager>();
		Assert.InRange(common.GetComponent<ApperPockle>().countUp, 119.5f, 120.5f);
		common.GetComponent<ApperPockle>().countUp = 75;
		common.GetComponent<DataManager>().SaveCountUp();
		Assert.Equal(75, PlayerPrefs.GetFloat("KEY_COUNT_UP"));
		Assert.InRange(common.GetComponent<TimeManager>().lastTimeLong, DateTime.UtcNow.Ticks - TimeSpan.TicksPerSecond, DateTime.UtcNow.Ticks);
	}

	[Fact]
	public void MagicScaleReachesTheLiveCharacters() {
		GameObject common = Common();
		ApperPockle apper = common.AddComponent<ApperPockle>();
		apper.active_ossans = new[] { new GameObject("pockle1"), null, new GameObject("pockle2") };
		common.AddComponent<ItemManager>().MagicScale(5);
		Assert.Equal(5, apper.pockleScale);
		Assert.Equal(5, apper.active_ossans[2].transform.localScale.y);
		common.GetComponent<ItemManager>().MagicTimeSpeed(3);
		Assert.Equal(3, Time.timeScale);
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
		Assert.InRange(low, 3.89f, 3.91f);
		Assert.InRange(high, 4.09f, 4.11f);
	}
}
