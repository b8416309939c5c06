/*
 * Plays through the Tutorial scene: dialogue that appears letter by letter, the taps needed to
 * catch the character, the hearts it leaves and the move to Main. Taps go to the object named
 * BODY, and dialogue is read from NovelBox/Text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : PlayerTest {
	static string Dialogue() { return Text("NovelBox/Text"); }

	[Fact]
	public void NineTapsHeartsAndTheLastLinesEndTheTutorial() {
		Play("Tutorial", "wait 3");
		Assert.Equal("ここが今日からわたしの部屋。あれ、何か動いた？", Dialogue());
		// The character starts at speed 3.
		Assert.Equal(3, Find<TutorialCharacterMotion>("Pockle").speed);
		string[] lines = { "きゃっ！ちっちゃいおじさん！？", "や、やめてくれ〜", "や、やめてくれ〜", "や、やめてくれ〜",
			"消えちゃった……どこに行ったの？", "見つかってしまったか……" };
		// Each of the first six taps brings its own line, the same line three times in the middle,
		// and the hand is gone after them.
		foreach (string line in lines) {
			Play(null, "tap BODY", "wait 3");
			Assert.Equal(line, Dialogue());
		}
		Assert.False(GameObject.Find("Hand"));
		// Three quick taps 0.5 seconds apart finish the catch, nine taps in all, and nine hearts
		// appear.
		Play(null, "tap BODY", "wait 0.5", "tap BODY", "wait 0.5", "tap BODY", "wait 3");
		Assert.Equal("つかまえた！ハートが出てきたよ。", Dialogue());
		Assert.False(GameObject.Find("Pockle"));
		Assert.Equal(9, Host.ActiveObjects().Count(o => o.name == "Heart(Clone)"));

		// One drag collects every heart and sets the play count to 1.
		Play(null, "drag Heart(Clone)");
		Assert.DoesNotContain(Host.ActiveObjects(), o => o.name == "Heart(Clone)");
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_PLAY_COUNT"));
		Play(null, "wait 2", "send Common NextText", "wait 2", "send Common NextText", "wait 0.5");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Play(null, "wait 1");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void DragsAndTapsOnTheDialogueDoNotTouchTheCharacter() {
		Play("Tutorial", "wait 0.1", "drag BODY 50");
		Assert.Equal(0, Find<TutorialCharacterMotion>("Pockle").touchCount);
		// Even after TextPos(0), a tap on BODY leaves touchCount at 0.
		Find<TextManager>("Common").TextPos(0);
		Play(null, "tap BODY");
		Assert.Equal(0, Find<TutorialCharacterMotion>("Pockle").touchCount);
	}

	[Fact]
	public void DialogueRevealsLetterByLetterAndTapsCompleteThenAdvance() {
		Play("Tutorial", "wait 0.2");
		string first = "ここが今日からわたしの部屋。あれ、何か動いた？";
		// After 0.2 seconds only 1 to 5 letters show; StartsWith takes the expected prefix first,
		// so this checks that the full line begins with what is shown.
		Assert.InRange(Dialogue().Length, 1, 5);
		Assert.StartsWith(Dialogue(), first);
		Assert.True(GameObject.Find("NameSatoko"));
		Assert.Equal("novel_window1", Find<UISprite>("NovelBox/Background").spriteName);
		// The first NextText completes the line and shows the arrow; the next one moves on.
		Play(null, "send Common NextText", "wait 0.1");
		Assert.Equal(first, Dialogue());
		Assert.True(GameObject.Find("Arrow"));
		Play(null, "send Common NextText", "wait 0.2");
		Assert.Equal("……", Dialogue());
		Assert.Equal("novel_name2-2", Find<UISprite>("NamePockle").spriteName);
		Assert.False(GameObject.Find("NameSatoko"));
		Play(null, "send Common NextText", "send Common NextText", "wait 0.1");
		Assert.Equal("動いているものをタップしてみよう", Dialogue());
		Assert.False(GameObject.Find("Arrow"));
		// On the instruction line the Novel collider is off and the box sits at y 230.
		Assert.False(Find<Collider>("Novel").enabled);
		Assert.Equal(230, GameObject.Find("NovelBox").transform.localPosition.y);
		Play(null, "send Common NextText");
		Assert.False(GameObject.Find("NovelPanel"));
	}
}
