/*
 * Drives the Main scene through the Player's commands and checks spawning, catching, points and
 * level, ads, food for time away, magic time, weather and scene transitions. Each test writes
 * PlayerPrefs save keys first and then loads Main, so state comes from those saves. Play with a
 * null scene continues the loaded one, so each assertion sees the state after the simulated
 * seconds run so far. Helpers look objects up by name after each load.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainTests : PlayerTest {
	/// <summary>
	/// Looked up on each use rather than kept, so after another Play("Main") it returns the Common
	/// object found at that time.
	/// </summary>
	static ApperPockle Apper { get { return Find<ApperPockle>("Common"); } }

	static void Caught(int from, int to) {
		for (int n = from; n <= to; n++) PlayerPrefs.SetInt("KEY_POCKLE_" + n, 1);
	}

	/// <summary>A second launch with this much spawn credit saved and no time away.</summary>
	static void Credit(float seconds) {
		// Switching to Empty before the saves are written makes the next Play("Main") load Main
		// again from these values. lastTimeData holds the current tick count, so the time-away gap
		// is about zero.
		Host.LoadScene("Empty");
		PlayerPrefs.SetFloat("KEY_COUNT_UP", seconds);
		PlayerPrefs.SetString("lastTimeData", DateTime.UtcNow.Ticks.ToString());
	}

	static int Foods() {
		Transform folder = GameObject.Find("Foods").transform;
		// Counts active objects whose direct parent is the Foods folder; deeper descendants are
		// not counted.
		return Host.ActiveObjects().Count(o => o.transform.parent == folder);
	}

	/// <summary>
	/// Null or destroyed entries are false as a bool, so characters already removed drop out of the
	/// result.
	/// </summary>
	static GameObject[] Live() { return Apper.active_ossans.Where(o => o).ToArray(); }

	/// <summary>
	/// The number, the only one caught, spawned as caught characters on this much credit while a
	/// new one is out; the first of them is returned.
	/// </summary>
	static GameObject SpawnCaught(int number = 1, float credit = 60) {
		Caught(number, number);
		Credit(0);
		// The first Play loads Main with no credit. Setting isActiveNewPockle and countUp
		// afterwards lets the next 0.1 s spawn on that credit.
		Play("Main", "wait 0.1");
		Apper.isActiveNewPockle = true;
		Apper.countUp = credit;
		Play(null, "wait 0.1");
		return GameObject.Find("pockle" + number);
	}

	[Fact]
	public void CharactersAppearOnTheCreditWithTheTimerBeforeThem() {
		// Worked timing: after 14 s of a 60 s wait the label reads 47 and the bar is 47/60 full.
		// The skip button is absent at 14 s but present by 16 s.
		PlayerPrefs.SetInt("KEY_POCKLE_1", 3);
		Play("Main", "wait 14");
		Assert.Equal("47", Text("TimerMark/Label"));
		Assert.Equal(47 / 60f, Find<UISprite>("TimeBar").fillAmount);
		Assert.False(GameObject.Find("Cut10sBtn"));
		Play(null, "wait 2");
		Assert.True(GameObject.Find("Cut10sBtn"));
		// By about 60 s the first character, pockle2, stands at NewPocklePos(2) with its motion
		// off, the info panel is up and the timer is gone.
		Play(null, "wait 44.1");
		GameObject first = GameObject.Find("pockle2");
		Assert.Equal(Apper.NewPocklePos(2).ToString(), first.transform.position.ToString());
		Assert.False(first.GetComponent<CharacterMotion>().enabled);
		Assert.True(GameObject.Find("NewPockleInfo"));
		Assert.False(GameObject.Find("TimerMark"));
		Assert.Equal("1/5", Text("ApperMark/Label"));
		Play(null, "wait 60");
		Assert.Equal("2/5", Text("ApperMark/Label"));
		Assert.True(GameObject.Find("pockle1").GetComponent<CharacterMotion>().enabled);
	}

	[Fact]
	public void TappingCatchesSavesPointsAndGivesCreditBack() {
		// With 1 and 2 caught and 120 s of credit, two characters are out right after the load
		// (2/5).
		Caught(1, 2);
		Credit(120);
		Play("Main", "wait 0.1");
		Assert.Equal("2/5", Text("ApperMark/Label"));
		Assert.DoesNotContain("LevelUp", Play(null, "tap pockle3"));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_POCKLE_3"));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_LEVEL"));
		Assert.Equal(4, PlayerPrefs.GetInt("KEY_POINT"));
		Assert.Equal("4pt", Text("Point"));
		// After catching pockle3 the credit is expected between 60 and 61 and the count falls to
		// 1/5.
		Assert.InRange(Apper.countUp, 60, 61);
		Assert.Equal("1/5", Text("ApperMark/Label"));
		string other = Live().Single().name;
		string log = Play(null, "tap " + other, "wait 1.9");
		// The save key is built from the name, e.g. pockle2 becomes KEY_POCKLE_2; tapping raises
		// its value to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_" + other.ToUpper().Replace("POCKLE", "POCKLE_")));
		Assert.Equal(0, Apper.pockleValueNow);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_LEVEL"));
		Assert.InRange(Apper.countUp, 0, 2);
		// The banner is not logged within 1.9 s of the tap but appears 0.2 s later.
		Assert.DoesNotContain("Ad: ShowBanner", log);
		Assert.Contains("Ad: ShowBanner", Play(null, "wait 0.2"));
		Assert.Contains("Analytics: Main Lv2 LevelUp", Play(null, "wait 58", "tap pockle4"));
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_LEVEL"));
		// With the purchase flag saved, a direct WaitTimeBanner message shows no banner.
		PlayerPrefs.SetInt("KEY_PURCHASE_USER", 1);
		Assert.DoesNotContain("Ad: ShowBanner", Play(null, "send Common WaitTimeBanner"));
	}

	[Fact]
	public void SkipAddsTenSecondsWithTheChosenInterstitial() {
		Play("Main", "wait 16");
		Assert.Contains("Ad: ShowInters", Play(null, "send Common Cut10Sec"));
		// 16 s waited plus the 10 s skip puts countUp at 26, and the skip button hides.
		Assert.InRange(Apper.countUp, 26, 26.1f);
		Assert.False(GameObject.Find("Cut10sBtn"));
		// adIntersNo picks the ad: 2 shows the AppC interstitial, 3 shows none, and 10 gives the
		// plain one.
		Find<DataManager>("Common").adIntersNo = 2;
		Assert.Contains("Ad: ShowIntersAppC", Play(null, "send Common Cut10Sec"));
		Find<DataManager>("Common").adIntersNo = 3;
		Assert.DoesNotContain("Ad:", Play(null, "send Common Cut10Sec"));
		Find<DataManager>("Common").adIntersNo = 10;
		Assert.Contains("Ad: ShowInters", Play(null, "send Common Cut10Sec"));
	}

	[Fact]
	public void CharactersReactToWallsObstaclesAndTheResetArea() {
		GameObject pockle = SpawnCaught();
		CharacterMotion motion = pockle.GetComponent<CharacterMotion>();
		// Each placement is judged within 0.1 s: x 8 sets isEternalAction, y −5 clears Sleep and
		// puts the character back at (0, 1, 0), and (3, 0.4, 2.6) sets Single_ClimbJump.
		pockle.transform.position = new Vector3(8, 2, 0);
		Play(null, "wait 0.1");
		Assert.True(motion.isEternalAction);
		Assert.False(motion.Sit || motion.Climb);
		motion.Sleep = true;
		pockle.transform.position = new Vector3(0, -5, 0);
		Play(null, "wait 0.1");
		Assert.False(motion.Sleep);
		Assert.Equal(new Vector3(0, 1, 0).ToString(), pockle.transform.position.ToString());
		pockle.transform.position = new Vector3(3, 0.4f, 2.6f);
		Play(null, "wait 0.1");
		Assert.True(motion.Single_ClimbJump);
	}

	[Fact]
	public void ClimbingToTheTopSweatsAndLevelsGateTheWallActions() {
		PlayerPrefs.SetInt("KEY_LEVEL", 26);
		GameObject pockle = SpawnCaught();
		CharacterMotion motion = pockle.GetComponent<CharacterMotion>();
		motion.Climb = true;
		// At level 26 a climb at y 5.2 is held to 5.1 and starts sweating with a cloned particle
		// child; a Single_Jump set then is cleared.
		pockle.transform.position = new Vector3(0, 5.2f, 0);
		Play(null, "wait 0.1");
		Assert.Equal(5.1f, pockle.transform.localPosition.y, 0.001f);
		Assert.True(motion.isSweat);
		Assert.NotNull(pockle.transform.Find("Particle_sweat(Clone)"));
		motion.Single_Jump = true;
		Play(null, "wait 0.1");
		Assert.False(motion.Single_Jump);
	}

	[Fact]
	public void SpecialNumbersBehaveAsTheSpawnerSays() {
		Caught(1, 5);
		Credit(60);
		Play("Main", "wait 0.1");
		// With 1–5 caught, pockle6 comes out asleep, with motion enabled and a balloon under its
		// nose bone.
		CharacterMotion sleeper = GameObject.Find("pockle6").GetComponent<CharacterMotion>();
		Assert.True(sleeper.enabled && sleeper.Sleep);
		Assert.NotNull(sleeper.transform.Find("metarig/hips/spine/neck/head/nose/Balloon(Clone)"));

		Caught(6, 29);
		Credit(60);
		Play("Main", "wait 0.1");
		// With 1–29 caught, pockle30 spawns at scale 3 at its new-character position.
		Assert.Equal(3, GameObject.Find("pockle30").transform.localScale.x);
		Assert.Equal(Apper.NewPocklePos(30).ToString(), GameObject.Find("pockle30").transform.position.ToString());

		Caught(30, 34);
		Credit(60);
		Play("Main", "wait 0.1");
		Assert.True(GameObject.Find("KingHouse(Clone)"));
		Assert.False(GameObject.Find("pockle35").GetComponent<CharacterMotion>().enabled);
		Assert.NotNull(GameObject.Find("pockle35/metarig/hips/spine/neck/head/head35(Clone)"));

		// Saves persist within the test, so 1–35 are now caught. 120 s of credit puts two out, and
		// 180 s with no new one out brings pockle36: the others are destroyed and the spawner is
		// disabled.
		SpawnCaught(35, 120);
		GameObject[] before = Live();
		Assert.Equal(2, before.Length);
		Apper.isActiveNewPockle = false;
		Apper.countUp = 180;
		Play(null, "wait 0.1");
		GameObject god = GameObject.Find("pockle36");
		Assert.All(before, o => Assert.False(o));
		Assert.False(Apper.enabled);
		Assert.Null(god.GetComponent<CharacterController>());
		Assert.Equal(0.1f, god.GetComponent<GodFloatSky>().floatValue);
		Assert.Equal("gold (Instance)", god.transform.Find("metarig/hips/body36(Clone)/BODY").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void TheEndingPathSpawnsTheFloatingGodOnly() {
		Credit(60);
		Play("Main");
		// The ending flag alone, on 60 s of credit, brings out only the floating pockle36 with
		// motion off.
		Apper.isReturnEnding = true;
		Play(null, "wait 0.1");
		GameObject god = GameObject.Find("pockle36");
		Assert.False(god.GetComponent<CharacterMotion>().enabled);
		Assert.NotNull(god.GetComponent<GodFloatSky>());
		Assert.Empty(Live());
		Assert.False(Apper.enabled);
	}

	[Fact]
	public void TimeAwayMakesFoodAndCarriesTheCredit() {
		PlayerPrefs.SetInt("KEY_LEVEL", 4);
		PlayerPrefs.SetFloat("KEY_COUNT_UP", 30);
		// Worked case: 7200 s away at level 4 gives 12 Food1, countUp 300 rather than 30 + 7200,
		// and five characters out.
		PlayerPrefs.SetString("lastTimeData", (DateTime.UtcNow.Ticks - 7200 * TimeSpan.TicksPerSecond).ToString());
		Play("Main", "wait 0.1");
		Transform foods = GameObject.Find("Foods").transform;
		Assert.Equal(12, Host.ActiveObjects().Count(o => o.transform.parent == foods && o.name == "Food1(Clone)"));
		Assert.Equal(300, Apper.countUp);
		Assert.Equal(5, Live().Length);

		Apper.countUp = 100;
		Play(null, "pause");
		Assert.Equal(100, PlayerPrefs.GetFloat("KEY_COUNT_UP"));
		TimeManager clock = Find<TimeManager>("Common");
		// Moving the saved time back 1800 s before resuming gives 100 + 1800 ≈ 1900 of credit and
		// 8 more food (12 + 8 = 20). An immediate second pause and resume adds none.
		clock.lastTimeLong -= 1800 * TimeSpan.TicksPerSecond;
		Play(null, "wait 1", "resume");
		Assert.InRange(Apper.countUp, 1900, 1901);
		Assert.Equal(20, Foods());
		Play(null, "pause", "resume");
		Assert.Equal(20, Foods());
	}

	[Fact]
	public void FoodCountFollowsTheTimeAwayBandsAndTheLevel() {
		PlayerPrefs.SetInt("KEY_LEVEL", 34);
		Play("Main", "wait 0.1");
		TimeManager clock = Find<TimeManager>("Common");
		// Each pair is (waitCount in seconds, food added) at level 34. At level 3 nothing is
		// added.
		foreach (var band in new[] { (120, 2), (1800, 8), (7200, 12), (172800, 36), (900000, 50) }) {
			int before = Foods();
			clock.waitCount = band.Item1;
			Play(null, "send Common CreateWaitingFood");
			Assert.Equal(band.Item2, Foods() - before);
		}
		Assert.Contains(Host.ActiveObjects(), o => o.name == "Food6(Clone)");
		PlayerPrefs.SetInt("KEY_LEVEL", 3);
		int all = Foods();
		Play(null, "send Common CreateWaitingFood");
		Assert.Equal(all, Foods());
	}

	[Fact]
	public void SavedMagicTimeIsAppliedCountedDownAndEnded() {
		PlayerPrefs.SetInt("KEY_MAGICAL_TIME", 4);
		PlayerPrefs.SetString("lastMagicalTimeData", (DateTime.UtcNow.Ticks - 125 * TimeSpan.TicksPerSecond).ToString());
		GameObject pockle = SpawnCaught();
		// 125 s into the saved magic time the label shows 07:55, or 07:54 if a second ticks over.
		// The character has scale 5 and doubled heart.
		Assert.Contains(Text("MagicalTime"), new[] { "07:55", "07:54" });
		Assert.Equal(5, pockle.transform.localScale.x);
		CharacterMotion motion = pockle.GetComponent<CharacterMotion>();
		Assert.Equal(Apper.PockleFile.sheets[0].list[motion.myPockleNo].Heart * 2, motion.myPockleHeart);

		// Moving the start 480 s further back ends the magic within a second: the save is cleared,
		// scale returns to 1 and the end messages play.
		Find<TimeManager>("Common").lastMagicalTimeLong -= 480 * TimeSpan.TicksPerSecond;
		Play(null, "wait 1");
		Assert.False(GameObject.Find("MagicalTime"));
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_MAGICAL_TIME"));
		Assert.Equal(1, pockle.transform.localScale.x);
		Assert.Equal("魔法の時間がおわりました。", Text("NovelBox/Text"));
		Play(null, "send Common NextText", "send Common NextText", "wait 1");
		Assert.Equal("ぽっくるたちが元にもどった。", Text("NovelBox/Text"));

		// A saved magic value of 2 gives a time scale of 3 on the next load.
		PlayerPrefs.SetInt("KEY_MAGICAL_TIME", 2);
		Play("Main", "wait 0.1");
		Assert.Equal(3, Time.timeScale);
	}

	[Fact]
	public void LightSkyAndCurtainsFollowTheClock() {
		PlayerPrefs.SetInt("KEY_LEVEL", 4);
		Play("Main", "wait 0.1");
		WeatherManager weather = Find<WeatherManager>("Common");
		string sky = RenderSettings.skybox.name;
		float curtain = weather.curtain1.transform.localPosition.x;
		bool sun = GameObject.Find("SunLight");
		weather.TimeHour = 8;
		weather.TimeMinute = 0;
		Play(null, "send Common ChangeWeather");
		Assert.Equal(4.7f, weather.curtain1.transform.localPosition.x);
		Assert.True(GameObject.Find("SunLight"));
		Assert.False(GameObject.Find("RoomLight"));
		Assert.Equal("sky_morning", RenderSettings.skybox.name);
		Assert.Equal(0.4f, weather.sunLight.light.intensity, 0.0001f);
		// Ambient red is expected to follow a straight line from 0.86 toward 0.74 over 540 steps.
		// At 120 steps it is 0.86 − 0.12 / 540 × 120 ≈ 0.8333.
		Assert.Equal(0.86f + (0.74f - 0.86f) / 540 * 120, RenderSettings.ambientLight.r, 0.0001f);

		weather.TimeHour = 17;
		Play(null, "send Common ChangeWeather");
		Assert.Equal("sky_sunset", RenderSettings.skybox.name);
		Assert.Equal(0.35f, weather.sunLight.light.intensity, 0.0001f);

		weather.TimeHour = 21;
		Play(null, "send Common ChangeWeather");
		Assert.Equal(0, weather.curtain1.transform.localPosition.x);
		Assert.True(GameObject.Find("RoomLight"));
		Assert.Equal("sky_night", RenderSettings.skybox.name);
		// LightOnOff toggles between the room light and the TV light, with ambient blue 0.37 while
		// the TV light is on.
		Play(null, "send Common LightOnOff");
		Assert.True(GameObject.Find("TVLight"));
		Assert.False(GameObject.Find("RoomLight"));
		Assert.Equal(0.37f, RenderSettings.ambientLight.b);
		Play(null, "send Common LightOnOff");
		Assert.True(GameObject.Find("RoomLight"));

		weather.TimeHour = 3;
		Play(null, "send Common ChangeWeather");
		Assert.True(GameObject.Find("TVLight"));
		// Setting the hour 12 away from now is corrected to the real hour within 60 s, and sky,
		// curtain and sun return to their values at load. Level 3 fixes the hour at 20.
		weather.TimeHour = (DateTime.Now.Hour + 12) % 24;
		Play(null, "send Common ChangeWeather", "wait 60");
		Assert.Equal(DateTime.Now.Hour, weather.TimeHour);
		Assert.Equal(sky, RenderSettings.skybox.name);
		Assert.Equal(curtain, weather.curtain1.transform.localPosition.x);
		Assert.Equal(sun, (bool)GameObject.Find("SunLight"));
		PlayerPrefs.SetInt("KEY_LEVEL", 3);
		Play("Main", "wait 0.1");
		Assert.Equal(20, Find<WeatherManager>("Common").TimeHour);
		Assert.Equal("sky_night", RenderSettings.skybox.name);
	}

	[Fact]
	public void EndingModelSpraysOverAndOverAndTheCubePointShowsItsIcon() {
		Play("Main", "wait 0.1");
		Animator ending = Find<Animator>("EndingPockle");
		int first = ending.GetInteger("Spray");
		Play(null, "wait 0.02");
		int second = ending.GetInteger("Spray");
		// Exactly one of two reads 0.02 s apart is zero, and the spray value seen lies between 1
		// and 4.
		Assert.True(first == 0 ^ second == 0);
		Assert.InRange(first + second, 1, 4);
		Assert.Contains(Gizmos.icons, i => i.Value == "../cubeGen/Gizmos/cGizmo.png" && i.Key.y == 3);
	}

	[Fact]
	public void ButtonsLeadToThePictureBookAndTheShop() {
		// The picture book is reached between 0.7 s and 0.9 s, with the banner hidden and the
		// transit mark shown. The shop is reached within 0.9 s.
		string log = Play("Main", "send Common TransitionZukan", "wait 0.7");
		Assert.Contains("Ad: HideBanner", log);
		Assert.True(GameObject.Find("TransitMark"));
		Play(null, "wait 0.2");
		Assert.Equal("Zukan", Application.loadedLevelName);
		Play("Main", "send Common TransitionShop", "wait 0.9");
		Assert.Equal("Shop", Application.loadedLevelName);
	}
}
