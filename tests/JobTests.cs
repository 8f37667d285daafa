/*
 * Drives the game through Program.Start and Program.Run commands and checks printed lines and
 * object state. The constructor sends Console output into a StringWriter, which Play empties
 * before each batch so assertions see only that batch's lines. Engine, Input, tweens and script
 * statics are shared by the whole process, so parallel runs are switched off and tests reset
 * LevelScreenScript1.LastLevel where it matters.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	StringWriter output = new StringWriter();
	/// <summary>
	/// Taps all ten objects, then waits 3 s; taps on objects already found print no object and do
	/// nothing.
	/// </summary>
	static readonly string[] FindAll = Enumerable.Range(1, 10).Select(i => "tap Object" + i).Append("wait 3").ToArray();
	static readonly string[] SuspectStage = FindAll.Concat(new[] { "press Script1.MainButtonClick", "wait 1" }).ToArray();

	/// <summary>
	/// xUnit makes a new instance per test, so each test redirects Console to its own writer.
	/// </summary>
	public JobTests() { Console.SetOut(output); }

	string Play(params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Program.Run(command);
		return output.ToString();
	}
	/// <summary>
	/// Scans hidden objects too, first by creation order, so Object1 is the scene object rather
	/// than its panel icon.
	/// </summary>
	static GameObject Object(string name) { return Engine.objects.First(o => o.name == name); }
	static T Script<T>() { return Engine.objects.SelectMany(o => o.components).OfType<T>().First(); }
	static float Alpha(GameObject o) { return o.GetComponent<Renderer>().material.color.a; }
	static bool ColliderOn(GameObject o) { return o.GetComponent<Collider>().enabled; }

	[Fact]
	public void BrowseLevelCards() {
		// LastLevel is static and would carry over from an earlier test.
		LevelScreenScript1.LastLevel = 0;
		Program.Start("LevelScreen1");
		Assert.Equal(1.5f, Object("Level1").transform.localScale.x);
		Assert.True(ColliderOn(Object("Level1")));
		Assert.Equal(0.5f, Alpha(Object("PrvButton1")));
		Assert.False(ColliderOn(Object("PrvButton1")));
		// The second press, made during the slide, leaves currntLevel at 1; 25 frames later the
		// parent stands at -8.
		Assert.Contains("tween LevelParent position (0, 0, 0) -> (-8, 0, 0)", Play("press LevelScreenScript1.NextButton", "press LevelScreenScript1.NextButton", "wait 0.5"));
		Assert.Equal(-8, Object("LevelParent").transform.position.x);
		Assert.Equal(1, Script<LevelScreenScript1>().currntLevel);
		Assert.Equal(1, Alpha(Object("Level2")));
		Assert.True(ColliderOn(Object("Level2")) && ColliderOn(Object("PrvButton1")) && !ColliderOn(Object("Level1")));
		// The third card is the last, so the next button greys out and loses its collider.
		Play("press LevelScreenScript1.NextButton", "wait 0.5");
		Assert.Equal(0.5f, Alpha(Object("NextButton1")));
		Assert.False(ColliderOn(Object("NextButton1")));
		Play("press LevelScreenScript1.PrvButton", "wait 0.5", "press LevelScreenScript1.PrvButton", "wait 0.5");
		Assert.Equal(0, Object("LevelParent").transform.position.x);
		Assert.False(ColliderOn(Object("PrvButton1")));
		Assert.True(ColliderOn(Object("NextButton1")));
	}

	[Fact]
	public void OneCardListGreysBothButtons() {
		LevelScreenScript1.LastLevel = 0;
		Program.Start("LevelScreen1");
		// Reloading without a frame leaves the new script unstarted, so its card list can be cut
		// to one before Start runs.
		Engine.Load("LevelScreen1");
		Script<LevelScreenScript1>().Levels = new[] { Object("Level1") };
		Engine.Frame();
		Assert.False(ColliderOn(Object("PrvButton1")) || ColliderOn(Object("NextButton1")));
	}

	[Fact]
	public void LeaveLevelScreen() {
		LevelScreenScript1.LastLevel = 0;
		Program.Start("LevelScreen1");
		// LevelSelect loads between 0.4 and 0.6 s later: scene 2 after 0.4 s, 4 (Level2) after 0.6
		// s.
		string shown = Play("press LevelScreenScript1.NextButton", "wait 0.5", "press LevelScreenScript1.LevelSelect 2", "wait 0.4");
		Assert.Contains("interstitial shows\nsound buttonClick2", shown);
		Assert.Equal(2, Application.loadedLevel);
		Play("wait 0.2");
		Assert.Equal(4, Application.loadedLevel);
		Play("press MainScript.LevelButton", "wait 0.6");
		Assert.Equal(2, Application.loadedLevel);
		// Back on the level screen the second card is focused again and the parent already stands
		// at -8.
		Assert.Equal(1.5f, Object("Level2").transform.localScale.x);
		Assert.Equal(-8, Object("LevelParent").transform.position.x);
		Play("press LevelScreenScript1.HomeButton", "wait 0.6");
		Assert.Equal(1, Application.loadedLevel);
		Program.Start("LevelScreen1");
		Play("key Escape");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void FindHiddenObjects() {
		// "3" is parsed as an index, so Level1 opens.
		Program.Start("3");
		Play("wait 2");
		MainScript main = Script<MainScript>();
		// After 2 s the first five names are filled in list order and their icons shown.
		Assert.Equal(new[] { "Object1", "Object2", "Object3", "Object4", "Object5" }, main.ObjectToFind);
		Assert.All(main.panelObjects.Take(5), icon => Assert.True(icon.activeSelf));
		Assert.Contains("sound FindObject3", Play("tap Object1"));
		Assert.False(Object("Object1").activeSelf);
		// Compared as text, which rounds to three decimals; Object1 sits at (-4, 2).
		Assert.Equal(new Vector3(-4, 1.5f, -1).ToString(), Object("ParticleComplite").transform.position.ToString());
		Assert.True(Object("ParticleComplite").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(0.5f, Alpha(main.panelObjects[0]));
		// Object6 is not on the current list, so the tap is ignored.
		Assert.DoesNotContain("sound", Play("tap Object6"));
		Assert.True(Object("Object6").activeSelf);
		// No enabled collider covers (0, -9), and that miss vibrates.
		Assert.Contains("vibrate", Play("tap 0 -9"));
		Play("tap Object2", "tap Object3", "tap Object4", "tap Object5", "wait 2");
		Assert.Equal("Object6", main.ObjectToFind[0]);
		Assert.All(main.panelObjects.Skip(5), icon => Assert.True(icon.activeSelf));
		Play(FindAll);
		// Finishing all ten shrinks every icon, lowers the panel to y -6 and shows the overlay and
		// the script object.
		Assert.All(main.panelObjects, icon => Assert.Equal(0, icon.transform.localScale.x));
		Assert.Equal(-6, Object("panel").transform.position.y);
		Assert.True(Object("BlackBg").activeSelf && Object("script").activeSelf);
		Assert.DoesNotContain("vibrate", Play("tap 0 -9"));
	}

	[Fact]
	public void CountdownWarnsAtFiveAndFailsOnceAtZero() {
		Program.Start("3");
		Assert.StartsWith("Time \n \n12", Object("Timernew").GetComponent<TextMesh>().text);
		// At 139 s the warning has not begun; by 139.6 s the display reads 5 in red and the scale
		// tween is printed.
		Play("wait 139");
		Assert.False(Object("Timernew").GetComponent<ScalingScaleOut>().enabled);
		Assert.Contains("tween Timernew scale (1, 1, 1) -> (0.995, 0.995, 0) in 0.5s", Play("wait 0.6"));
		Assert.Equal("Time \n \n5", Object("Timernew").GetComponent<TextMesh>().text);
		Assert.Equal(Color.red, Object("Timernew").GetComponent<TextMesh>().color);
		// Running past zero shows the interstitial exactly once with the fail dialog, and a later
		// tap leaves Object1 in place.
		string shown = Play("wait 10", "tap Object1");
		Assert.Single(shown.Split('\n'), line => line == "interstitial shows");
		Assert.True(Object("BgPanel").activeSelf && Object("caseFailDialog").activeSelf);
		Assert.True(Object("Object1").activeSelf);
		Assert.Equal("Time \n \n0", Object("Timernew").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void HintPointsAtFirstActiveObjectTwice() {
		Program.Start("3");
		// The hint marks the first active object, Object1 at (-4, 2), and leaves 1 on the counter.
		Assert.Contains("sound FindObject1", Play("press MainScript.ButtonHint"));
		ParticleSystem hint = Object("HintPArticle").GetComponent<ParticleSystem>();
		Assert.Equal(new Vector3(-4, 2, -1).ToString(), hint.transform.position.ToString());
		Assert.True(hint.isPlaying);
		Assert.Equal("Hint\n \n 1", Object("Hint1").GetComponent<TextMesh>().text);
		// With Object1 found the hint moves to Object2 at (-2, 2); at 0 hints a third press plays
		// nothing.
		Play("wait 2", "tap Object1", "press MainScript.ButtonHint");
		Assert.Equal(new Vector3(-2, 2, -1).ToString(), hint.transform.position.ToString());
		Assert.DoesNotContain("sound", Play("press MainScript.ButtonHint"));
		Assert.Equal("Hint\n \n 0", Object("Hint1").GetComponent<TextMesh>().text);
	}

	/// <summary>
	/// From Level2 (scene 4), each button loads between 0.4 and 0.6 s after the press: retry to 4,
	/// level screen to 2, next to 5.
	/// </summary>
	[Theory]
	[InlineData("RetertButton", 4)]
	[InlineData("LevelButton", 2)]
	[InlineData("NextLevelButton", 5)]
	public void LevelEndButtons(string button, int scene) {
		Program.Start("4");
		Assert.Contains("sound buttonClick3 at volume 0.35", Play("press MainScript." + button, "wait 0.4"));
		Assert.Equal(4, Application.loadedLevel);
		Assert.Contains("load scene " + scene, Play("wait 0.2"));
	}

	[Fact]
	public void Share() {
		Program.Start("3");
		string shown = Play("press MainScript.ShareButton");
		Assert.Contains("share: Share it With Your Frinds | ", shown);
		Assert.Contains("play.google.com/store/apps/details?id=", shown);
		Assert.Contains("sound buttonClick2", shown);
	}

	[Fact]
	public void SolveTheCase() {
		Program.Start("3");
		// The extra 0.5 s lets the main button slide in from x -10 to 0.
		Play(FindAll.Append("wait 0.5").ToArray());
		Assert.Equal(0, Object("MainButton").transform.position.x);
		Play("press Script1.MainButtonClick", "wait 1");
		Assert.False(Object("MainButton").activeSelf);
		Assert.True(Object("Panel").activeSelf && ColliderOn(Object("Box1")) && ColliderOn(Object("Box2")));
		Assert.Equal(-2.5f, Object("Box1").transform.position.x);
		Assert.Equal(2.5f, Object("Box2").transform.position.x);
		// Suspect 0 is right: after 3 s the answer text and Box2 are hidden and pepar_1 sits on
		// place1, draggable.
		Play("press Script1.ChouseRight 0", "wait 3");
		Assert.Equal("Right", Object("TextAnswer").GetComponent<TextMesh>().text);
		Assert.False(Object("TextAnswer").activeSelf || Object("Box2").activeSelf);
		Assert.True(Object("blankObject").activeSelf && ColliderOn(Object("pepar_1")));
		Assert.Equal(Object("place1").transform.position, Object("pepar_1").transform.position);
		// A drop on another place returns the paper; a drop on blankObject uses it up and shows
		// SetObject1.
		Play("drag pepar_1 place3", "wait 0.3");
		Assert.Equal(Object("place1").transform.position, Object("pepar_1").transform.position);
		Play("drag pepar_1 blankObject", "wait 0.3");
		Assert.False(Object("pepar_1").activeSelf);
		Assert.True(Object("SetObject1").activeSelf);
		// Drops papers 2 to 5; the jail then comes down to y 0 at Character2's x 2.5.
		string shown = Play(Enumerable.Range(2, 4).SelectMany(i => new[] { "drag pepar_" + i + " blankObject", "wait 0.3" }).Append("wait 1.6").ToArray());
		Assert.Contains("sound jailSound at volume 1", shown);
		Assert.Equal(0, Object("blankObject").transform.localScale.x);
		Assert.Equal(2.5f, Object("Box1").transform.position.x);
		Assert.Equal(new Vector3(2.5f, 0, -5), Object("jail").transform.position);
		Assert.False(Object("LevelCompliteUi").activeSelf);
		Play("wait 2");
		Assert.True(Object("Character1").transform.position.y == 0 || Object("Character2").transform.position.x == -3.75f);
		Assert.True(Object("LevelCompliteUi").activeSelf);
	}

	[Fact]
	public void WrongSuspect() {
		Program.Start("3");
		Play(SuspectStage);
		// Suspect 1 is wrong: the boxes leave the screen and the case-fail panel opens, at full
		// scale 0.6 s later.
		Play("press Script1.ChouseRight 1", "wait 1.8");
		Assert.Equal("Wrong", Object("TextAnswer").GetComponent<TextMesh>().text);
		Assert.Equal(-14, Object("Box1").transform.position.x);
		Assert.Equal(14, Object("Box2").transform.position.x);
		Assert.True(Object("caseFailParent").activeSelf);
		Play("wait 0.6");
		Assert.Equal(Vector3.one, Object("caseFailParent").transform.localScale);
	}

	[Fact]
	public void RateUs() {
		Program.Start("3");
		string shown = Play("press Script1.RateUs");
		Assert.Contains("rate popup: Rate Us | If you enjoy", shown);
		Assert.Contains("| market://details?id=", shown);
		Assert.Contains("sound buttonClick2", shown);
	}

	[Fact]
	public void SuspectStageButtons() {
		Program.Start("3");
		Play(SuspectStage);
		// Script1 lives on the hidden script object, which press still finds; retry reloads Level1
		// and hides that object.
		Assert.Contains("interstitial shows\nload scene 3", Play("press Script1.RetertButton"));
		Assert.False(Object("script").activeSelf);
		Assert.Contains("interstitial shows\nload scene 2 LevelScreen1", Play("press Script1.LevelButton"));
	}

	[Fact]
	public void MoreGamesColourCycles() {
		// The more-games button steps green, yellow, cyan and back to green, one colour per
		// second.
		Program.Start("HomeScreen");
		SpriteRenderer button = Object("MoreGameButton").GetComponent<SpriteRenderer>();
		Assert.Equal(Color.green, button.color);
		Play("wait 1");
		Assert.Equal(Color.yellow, button.color);
		Play("wait 1");
		Assert.Equal(Color.cyan, button.color);
		Play("wait 1");
		Assert.Equal(Color.green, button.color);
	}
}
