/*
 * xUnit tests drive the game through Player.Run command strings, just as typed input would, and
 * assert on scene objects, prefs, time scale and captured console output. Each test instance
 * redirects the console to its own writer and calls Player.Start, which resets the static engine
 * and loads the main menu, so every test begins from the same state. Time moves only through wait,
 * key and gui commands at 0.02 s per frame, so many waits are chosen to land one frame before or
 * after a timed change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Everything written to the console, Debug.Log and error lines included, is collected here so
	/// tests can search it for OpenURL calls and load errors.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		// Start clears the static state left by any earlier test and builds the main menu with
		// empty prefs.
		Player.Start();
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Player.Run(command);
		}
	}

	static GameObject Find(string name) => Player.Find(name);
	static bool Enabled<T>(string name) where T : Behaviour => Find(name).GetComponent<T>().enabled;
	static string Text(string name) => Find(name).GetComponent<Text>().text;
	/// <summary>
	/// Changes only when a frame performs the pending load, which is why load commands are followed
	/// by "wait 0.02", a single frame.
	/// </summary>
	static string Scene => Engine.scenes[Application.loadedLevel].name;

	/// <summary>
	/// Adds to seen, once per Update, what isBackKeyPressed returns in that frame.
	/// </summary>
	class BackKeyProbe : MonoBehaviour
	{
		public List<bool> seen = new List<bool>();

		void Update()
		{
			seen.Add(new Utils().isBackKeyPressed());
		}
	}

	[Fact]
	public void MainMenuWindowsAndSteeringOptions()
	{
		AudioSource music = Find("menu").GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop);
		// "wait 0.1" runs five frames of 0.02 s.
		Run("click mainmenu.settingWindow", "wait 0.1");
		Assert.True(Enabled<Canvas>("settingwind"));
		Assert.False(Enabled<Button>("playbtn"));
		Assert.Equal("mainmenu", music.clip.name);
		Run("click mainmenu.optTouch");
		Assert.Equal("Touch", Engine.prefs["optSteering"]);
		Assert.False(Enabled<Canvas>("settingwind"));
		Assert.True(Enabled<Button>("playbtn"));
		// The touch clip is expected on the music source right after the choice, and the menu
		// music back within the next five frames.
		Assert.Equal("touch", music.clip.name);
		Run("wait 0.1");
		Assert.Equal("mainmenu", music.clip.name);
		Run("click mainmenu.exit", "click mainmenu.Nopressed");
		Assert.False(Enabled<Canvas>("exitwind"));
		Assert.True(Enabled<Button>("shareBtn"));
		// "key Escape" runs a single frame with Escape held and releases it afterwards.
		Run("key Escape");
		Assert.True(Enabled<Canvas>("ratewind"));
		Assert.False(Enabled<Button>("ratebtn"));
		Run("click mainmenu.later");
		Assert.False(Enabled<Canvas>("ratewind"));
		Assert.True(Enabled<Canvas>("exitwind"));
		Run("click mainmenu.yespressed");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MainMenuLinksSoundAndPlay()
	{
		Run("click mainmenu.rateUrl", "click mainmenu.moregames", "click mainmenu.fbLink");
		Assert.Contains("OpenURL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, output.ToString());
		Assert.Contains("OpenURL " + AdNetworkID_Android.MORE_APPS_URL, output.ToString());
		Assert.Contains("OpenURL https://www.facebook.com/lorletor", output.ToString());
		Run("click mainmenu.triggerAudio");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("off", Find("volumeBtn").GetComponent<Image>().sprite.name);
		Run("click mainmenu.triggerAudio");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("on", Find("volumeBtn").GetComponent<Image>().sprite.name);
		Run("click mainmenu.play", "wait 0.02");
		Assert.Equal("MadLevel", Scene);
	}

	[Fact]
	public void LevelSelectLoadsTheLevelAndEscapeGoesBack()
	{
		Run("click mainmenu.play", "wait 0.02", "level Delivery 3", "wait 0.02");
		Assert.Equal("Delivery", Scene);
		// The arguments come from the configuration built in Start: prefix "P" plus the level
		// number.
		Assert.Equal("P3", MadLevelManager.MadLevel.arguments);
		Run("level Delivery Select", "wait 0.02", "key Escape", "wait 0.02");
		Assert.Equal("mainmenu", Scene);
	}

	[Fact]
	public void DeliveryRideParkBellRewardAndNext()
	{
		// 2.9 s is 145 frames, and the clock is expected still at 200 with the bike frozen; 1.2 s
		// more, 205 frames in all, should show 198 and free the bike. Level 3 shows only
		// parkings[2].
		Run("level Delivery 3", "wait 2.9");
		Assert.Equal("200", Text("Txttime"));
		Assert.Equal(RigidbodyConstraints.FreezeAll, Find("bike").rigidbody.constraints);
		Assert.True(Find("parkings[2]").activeSelf);
		Assert.False(Find("parkings[1]").activeSelf || Find("parkings[3]").activeSelf);
		Run("wait 1.2");
		Assert.Equal("198", Text("Txttime"));
		Assert.Equal(RigidbodyConstraints.None, Find("bike").rigidbody.constraints);
		// (20, 0, 50) is where Row put parkings[2]: 0 + 10 × 2 along x at z 50.
		Run("move bike 20 0 50", "enter bike parkings[2]", "wait 1");
		Assert.Equal("198", Text("Txttime"));
		Assert.True(Enabled<Canvas>("BellButton"));
		Assert.False(Find("arrow").activeSelf || Find("Arrowprefb").activeSelf || Find("parkings[2]").activeSelf);
		Assert.Equal(RigidbodyConstraints.FreezeAll, Find("bike").rigidbody.constraints);
		// Waiting 0.98 s and then 0.02 s brackets the moment the civilian appears, 50 frames after
		// the bell; the doller is bracketed the same way at 4 s.
		Run("click gameplay.BellBtn", "wait 0.98");
		Assert.False(Find("civilians[2]").activeSelf);
		Run("wait 0.02");
		Assert.True(Find("civilians[2]").activeSelf);
		Run("wait 3.98");
		Assert.False(Find("doller").activeSelf);
		Run("wait 0.02");
		Assert.True(Find("doller").activeSelf);
		Run("wait 2");
		Assert.True(Enabled<Canvas>("delivered"));
		Assert.Equal(1000, PlayerPrefs.GetInt("TotalScore"));
		Run("wait 2");
		Assert.False(Enabled<Canvas>("delivered"));
		Assert.True(Enabled<Canvas>("success"));
		Assert.Equal(1, PlayerPrefs.GetInt("completed Delivery 3"));
		// 2.02 s is 101 frames; the next level is expected to carry arguments "P4" and keep the
		// score of 1000.
		Run("click gameplay.nextlevel", "wait 2.02");
		Assert.Equal("P4", MadLevelManager.MadLevel.arguments);
		Assert.True(Find("parkings[3]").activeSelf);
		Assert.Equal("1000", Text("txtscore"));
	}

	[Fact]
	public void DeliveryPauseSettingsRestartAndLeave()
	{
		Run("level Delivery 1", "wait 0.02", "key Escape");
		Assert.True(Enabled<Canvas>("paused"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Find("bike").GetComponent<AudioSource>().isPlaying);
		Run("click gameplay.Resume", "wait 0.02");
		Assert.False(Enabled<Canvas>("paused"));
		Assert.Equal(1f, Time.timeScale);
		Run("click gameplay.pause");
		Assert.True(Enabled<Canvas>("paused"));
		// Settings open here because Resume came first; SettingsAreRefusedWhilePaused checks the
		// reverse order.
		Run("click gameplay.Resume", "click gameplay.settingwind");
		Assert.True(Enabled<Canvas>("settings"));
		Run("click gameplay.optSteer");
		Assert.Equal("Steer", Engine.prefs["optSteering"]);
		Assert.False(Enabled<Canvas>("settings"));
		Assert.Equal(1f, Time.timeScale);
		Run("click gameplay.rateus");
		Assert.Contains("OpenURL " + AdNetworkID_Android.MORE_APPS_URL, output.ToString());
		Run("click gameplay.mainmenu", "wait 0.02");
		Assert.Equal("mainmenu", Scene);
	}

	[Fact]
	public void RestartKeepsTheClockStillDuringTheOpeningShot()
	{
		// 5 s is 250 frames; after Restart and 2 s the clock is expected back at 200 with the bike
		// frozen again.
		Run("level Delivery 1", "wait 5");
		Assert.Equal("198", Text("Txttime"));
		Run("click gameplay.Restart", "wait 2");
		Assert.Equal("Delivery", Scene);
		Assert.Equal("200", Text("Txttime"));
		Assert.Equal(RigidbodyConstraints.FreezeAll, Find("bike").rigidbody.constraints);
	}

	[Fact]
	public void CrashOnGrassOrTrafficFailsTheStage()
	{
		// "hit" delivers OnCollisionEnter to the behaviours of both objects directly, without
		// running a frame.
		Run("level Delivery 1", "wait 0.02", "hit bike Grass");
		Assert.True(Enabled<Canvas>("failed"));
		Assert.False(Find("bike").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0f, Time.timeScale);
		Run("click gameplay.Restart", "wait 0.02");
		Assert.False(Enabled<Canvas>("failed"));
		// No wait is needed: the trigger message runs the handlers at once, and timeScale is
		// expected to be 0 already.
		Run("enter TrafficCar bike");
		Assert.True(Enabled<Canvas>("failed"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ArrowMarksTheLevelsSpotAndThePointerTurnsToItsParking()
	{
		Run("level Delivery 5", "wait 0.02");
		// Level 5 marks pos[4], the level number minus one.
		Assert.Equal(Find("pos[4]").transform.position, Find("arrow").transform.position);
		Vector3 expected = (Find("parkings[4]").transform.position - Find("Arrowprefb").transform.position).normalized;
		// Compared as strings because ToString rounds to two decimals, which absorbs tiny float
		// differences between the two computations.
		Assert.Equal(expected.ToString(), Find("Arrowprefb").transform.forward.ToString());
	}

	[Fact]
	public void CarStagePlacesTheCarAndShowsOnlyItsTargetAndCones()
	{
		Run("level Parking 7", "wait 0.02");
		Assert.Equal(Find("Location[6]").transform.position, Find("car").transform.position);
		Assert.True(Find("targetObject[6]").activeSelf && Find("conesObject[6]").activeSelf);
		Assert.False(Find("targetObject[5]").activeSelf || Find("conesObject[7]").activeSelf);
	}

	[Fact]
	public void CivilianWalksUntilNearTheBikeOrIntoItsTrigger()
	{
		// The bike sits on parkings[0]; civilians[0] starts at (6, 0, 50) and its target is (1, 0,
		// 50), one unit from the bike, so a civilian that reached its target is within the
		// asserted 2 units.
		Run("level Delivery 1", "wait 0.02", "move bike 0 0 50", "enter bike parkings[0]", "click gameplay.BellBtn", "wait 1.5");
		Animator anim = Find("civilians[0]").GetComponent<Animator>();
		Assert.True(anim.values["walk"]);
		Run("wait 2");
		Assert.False(anim.values["walk"]);
		Assert.True(anim.values["Idle"]);
		Assert.True(Vector3.Distance(Find("bike").transform.position, Find("civilians[0]").transform.position) < 2f);
		// The bike is not moved this time; "enter civilians[1] bike" is expected to stop the walk
		// within one frame.
		Run("level Delivery 2", "wait 0.02", "click gameplay.BellBtn", "wait 1.5");
		anim = Find("civilians[1]").GetComponent<Animator>();
		Assert.True(anim.values["walk"]);
		Run("enter civilians[1] bike", "wait 0.02");
		Assert.False(anim.values["walk"]);
	}

	[Fact]
	public void ObstaclesHideForTrafficAndBreakUnderTheBike()
	{
		// These first pairs are the wrong partners and must change nothing: the box reacts to
		// traffic and the crate to the bike.
		Run("level Delivery 1", "wait 0.02", "hit bike box", "hit TrafficCar crate");
		Assert.True(Find("box").activeSelf);
		Assert.True(Find("crate").activeSelf);
		Run("hit TrafficCar box", "hit bike crate", "wait 0.02");
		Assert.False(Find("box").activeSelf);
		// Destroy only marks the crate; the frame run by the wait removes it from Engine.objects.
		Assert.DoesNotContain(Engine.objects, g => g.name == "crate");
	}

	[Fact]
	public void TitleMenuFreezesTimeAndItsButtonsLoadOrQuit()
	{
		// "true" is converted to the field's bool type. The expected box is centred on the 1280 x
		// 720 screen: (1280 − 300) / 2 = 490 and (720 − 300) / 2 = 210.
		Run("level Parking 1", "wait 0.02", "set Gui.num true", "wait 0.02");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(("City Car Traffic", new Rect(490f, 210f, 300f, 300f)), Engine.controls);
		Run("gui Level Select", "wait 0.02");
		Assert.Equal("LevelScreen", Scene);
		Assert.Equal(1f, Time.timeScale);
		Run("level Parking 1", "wait 0.02", "set Gui.num true", "gui PLAY", "wait 0.02");
		Assert.Equal("MainLevel", Scene);
		Assert.Equal(1f, Time.timeScale);
		Run("set Gui.num true", "gui QUIT");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LoadingOverlayShowsWhileALoadWaitsAndOneSurvives()
	{
		// Neither click runs a frame, so the load is still pending when the overlay is checked;
		// the wait then performs it.
		Run("click LoadingScreen.show", "click mainmenu.play");
		Assert.True(Enabled<GUITexture>("loading"));
		Run("wait 0.02");
		Assert.False(Enabled<GUITexture>("loading"));
		Run("key Escape", "wait 0.02");
		Assert.Equal("mainmenu", Scene);
		// After the return to the main menu, which builds its own loading object, exactly one
		// object named "loading" is expected.
		Assert.Single(Engine.objects, g => g.name == "loading");
	}

	[Fact]
	public void EachFrameIsDrawnThroughTheThreeEffects()
	{
		// Sets angle on the first active TwirlEffect; the other printed values are whatever the
		// components hold.
		Run("level Delivery 1", "wait 0.02", "set TwirlEffect.angle 90", "wait 0.02", "show maincamera");
		Assert.Contains("drawn through Sepia", output.ToString());
		Assert.Contains("drawn through Twirl angle=90, center=(0.5, 0.5), radius=(0.3, 0.3)", output.ToString());
		Assert.Contains("drawn through Vortex angle=50, center=(0.5, 0.5), radius=(0.4, 0.4)", output.ToString());
	}

	[Fact]
	public void LayoutHelpersScaleToTheScreenAndSeeEscapeGoDown()
	{
		// Horizontal values scale by 1.6 and vertical ones by 1.5 on the 1280 x 720 screen.
		Assert.Equal(640f, Utils.getX(400f));
		Assert.Equal(640f, Utils.percX(400f));
		Assert.Equal(360f, Utils.getY(240f));
		Assert.Equal(360f, Utils.percY(240f));
		// The GameObject constructor registers the probe, so it updates in the next frames. Frame
		// copies key to keyBefore at its end: the first Escape frame sees a fresh press, the
		// second sees Escape already held in the frame before, and the wait frame has no key,
		// which gives true, false, false.
		BackKeyProbe probe = new GameObject("probe").AddComponent<BackKeyProbe>();
		Run("key Escape", "key Escape", "wait 0.02");
		Assert.Equal(new[] { true, false, false }, probe.seen);
	}

	[Fact]
	public void ClockAtZeroFailsTheStage()
	{
		// 201.5 s is 10075 frames; the stage is expected to fail only within the next second.
		Run("level Delivery 1", "wait 201.5");
		Assert.False(Enabled<Canvas>("failed"));
		Run("wait 1");
		Assert.True(Enabled<Canvas>("failed"));
		Assert.Equal("0", Text("Txttime"));
		Assert.Equal("fail", Engine.lastClip.name);
		Assert.Equal(0f, Time.timeScale);
		// Clearing lastClip and running one more frame checks that the fail sound plays once
		// rather than in every frame.
		Engine.lastClip = null;
		Run("wait 0.02");
		Assert.Null(Engine.lastClip);
	}

	[Fact]
	public void SettingsAreRefusedWhilePaused()
	{
		Run("level Delivery 1", "wait 0.02", "click gameplay.pause", "click gameplay.settingwind");
		Assert.False(Enabled<Canvas>("settings"));
	}

	[Fact]
	public void NextAfterTheGroupsLastLevelReturnsToItsSelectScreen()
	{
		// 9 s, 450 frames, covers the bell sequence; Delivery 10 is the group's last level, so
		// next is expected to lead to "Delivery Select" in scene MadLevel.
		Run("level Delivery 10", "wait 0.02", "enter bike parkings[9]", "click gameplay.BellBtn", "wait 9", "click gameplay.nextlevel", "wait 2.02");
		Assert.Equal("MadLevel", Scene);
		Assert.Equal("Delivery Select", MadLevelManager.MadLevel.currentLevelName);
	}

	[Fact]
	public void SceneNamesMatchWithoutCaseAndAnUnknownOneLoadsNothing()
	{
		// A name missing from Engine.scenes logs an error and leaves no load pending.
		Application.LoadLevel("Nowhere");
		Assert.False(Application.isLoadingLevel);
		Assert.Contains("Error: Level 'Nowhere'", output.ToString());
		Run("click mainmenu.back");
		Assert.True(Application.isLoadingLevel);
	}
}
