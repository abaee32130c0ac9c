/*
 * Tests for the driving scenes. Each one starts with Level, steers the game through Play commands
 * (load, wait, press, touch, part) and then checks which objects are on, component values,
 * PlayerPrefs and the log. Most results depend on the time passed by wait, so the order of
 * commands and the waits between asserts matter. The bar at a stop, the engine start, the timer
 * and the level intro all move forward only as that time passes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DriveTests : World
{
	/// <summary>
	/// Looked up again on each use, so it always reads the GameManager of the scene that Level last
	/// loaded.
	/// </summary>
	static GameManager GM { get { return C<GameManager>("GameManager"); } }

	static void Level(int level)
	{
		// The pref is written before the load because the loaded scene is expected to set itself
		// up for this level. Level 7 loads scene 5; every other level loads scene 3.
		PlayerPrefs.SetInt("CurrentLevel", level);
		Play("load " + (level == 7 ? 5 : 3));
	}

	[Fact]
	public void TheLevelStartsWithItsTruckAtStartAndItsStopsCounted()
	{
		Level(5);
		// Level 5 drives Truck3. It must be the only active object whose name starts with Truck,
		// and it must sit exactly on START.
		Assert.Equal(new[] { "Truck3" }, Engine.Objects.Where(o => o.name.StartsWith("Truck") && o.activeSelf).Select(o => o.name));
		Assert.Equal(Find("START").transform.position, Find("Truck3").transform.position);
		Assert.Equal("Drive the Truck to the 3 Animal Barns", C<Text>("ObjectiveText").text);
		// Three stops are counted, matching the objective text, and the truck's radar tracks four
		// objects.
		Assert.Equal(3, GM.StopsCount);
		Assert.Equal(4, C<RadarDrive>("Truck3").trackedObjects.Count);
		Assert.False(On("EndPoint") || On("TimeBar"));
		Assert.True(On("EngineBtn"));
		Play("wait 0.5");
		// Only a range is checked for the music volume after half a second, not an exact value.
		Assert.InRange(C<AudioSource>("BGsound").volume, 0.5f, 0.9f);
	}

	[Theory]
	[InlineData(2, true, false)]
	[InlineData(4, false, true)]
	public void SomeLevelsShowTheirEndPointOrTimerFromTheStart(int level, bool endPoint, bool timer)
	{
		// Level 2 shows its end point from the start but no timer; level 4 shows its timer bar but
		// no end point.
		Level(level);
		Assert.Equal(endPoint, On("EndPoint"));
		Assert.Equal(timer, On("TimeBar"));
	}

	[Fact]
	public void StartingTheEngineBringsTheGameplayUI()
	{
		Level(1);
		Play("press UIManager EngineStart EngineBtn");
		// The engine sound starts on the press. The gameplay UI, map, radar and idle object appear
		// only after two seconds, and the engine button is gone by then.
		Assert.True(C<AudioSource>("EngineSound").isPlaying);
		Assert.False(On("GameplayUI"));
		Play("wait 2");
		Assert.True(On("GameplayUI") && On("Map") && On("Radar") && On("engineidle"));
		Assert.False(On("EngineBtn"));
		Play("wait 1");
		Assert.Equal(Vector3.zero, Find("TopBar").transform.localPosition);
	}

	[Fact]
	public void TheDrivingControlsSetTheirState()
	{
		Level(1);
		UIController ui = C<UIController>("UIController");
		Play("press UIController SteerLeft");
		// One left-steer press sets SteerValue to exactly -0.67. HitGasDown selects first gear
		// with the brake off.
		Assert.Equal(-0.67f, ui.SteerValue);
		Play("press UIController HitGasDown");
		Assert.True(ui.gearNo == 1 && !ui.isBraking);
		// Gear_Reverse followed by ReverseBtnPressed moves the gear handle to y -64.3 and sets
		// gear -1.
		Play("press UIController Gear_Reverse", "press UIController ReverseBtnPressed");
		Assert.Equal(-64.3f, ui.UI_GearHandle.transform.localPosition.y);
		Assert.True(ui.isReverse && ui.gearNo == -1);
		// After ReverseCam is pressed twice and then ChangeCamera, the target is ReverseCam with
		// CamPos 1. ChangeCamTarget then switches the target back to CamPos.
		Play("press UIController ReverseCam", "press UIController ReverseCam", "press UIController ChangeCamera");
		Assert.Equal("ReverseCam", GM.currentCamTarget.name);
		Assert.Equal(1, ui.CamPos);
		Play("press GameManager ChangeCamTarget");
		Assert.Equal("CamPos", GM.currentCamTarget.name);
	}

	[Fact]
	public void AStopFillsTheBarThenPlaysItsSceneAndGoes()
	{
		Level(1);
		GameObject stop = Find("Stop");
		// Half a second on the stop leaves the bar between 0.4 and 0.6, and by 1.1 s the stop has
		// completed.
		Play("touch Truck1 Stop", "wait 0.5");
		Assert.InRange(C<Image>("ParkingImage").fillAmount, 0.4f, 0.6f);
		Play("wait 0.6");
		Assert.Equal("Nice Job!!!", C<Text>("TextforStops").text);
		// During the stop scene the truck brakes and snaps exactly onto the stop. FruitMan
		// replaces the gameplay UI and the reverse beep is muted.
		Assert.True(C<UIController>("UIController").isBraking && On("FruitMan") && !On("GameplayUI"));
		Assert.Equal(stop.transform.position, Find("Truck1").transform.position);
		Assert.Equal(0f, C<AudioSource>("reversebeep").volume);
		Play("wait 1");
		Assert.Equal(2, GM.StopsCount);
		Assert.Equal(1f, C<Camera>("SideCamera").depth);
		Play("wait 3");
		// By 5.1 s the stop is inactive, FruitMan is gone, the brake is released and the beep
		// volume is back to 1.
		Assert.False(stop.activeSelf || On("FruitMan") || C<UIController>("UIController").isBraking);
		Assert.Equal(1f, C<AudioSource>("reversebeep").volume);
	}

	[Fact]
	public void StayingAtTheEndPointAfterTheStopsEndsTheLevel()
	{
		Level(3);
		Assert.False(On("EndPoint"));
		// 5.5 s covers the whole stop sequence, which ends by 5.1 s in the test above; only then
		// does the end point appear.
		Play("touch Truck1 Stop", "wait 5.5");
		Assert.True(On("EndPoint"));
		Play("touch Truck1 EndPoint", "wait 10");
		// Ten seconds at the end point give two of three stars, 400 coins, level 4 unlocked, two
		// stars stored for level 3 and a logged video ad.
		Assert.True(On("LevelSuccessPanel") && On("Star1") && On("Star2") && !On("Star3"));
		Assert.Equal(400, Pref("Coins"));
		Assert.Equal(4, Pref("UnlockedLevel"));
		Assert.Equal(2, Pref("LevelStars3"));
		Assert.Contains("[ads] video", Log.ToString());
	}

	[Fact]
	public void LeavingTheEndPointEarlyEmptiesTheBar()
	{
		Level(2);
		Play("touch Truck1 Stop", "wait 5.5", "touch Truck1 EndPoint", "wait 1", "part Truck1 EndPoint");
		// Leaving after one second empties the bar at once, so progress is not kept between
		// visits.
		Assert.Equal(0f, C<Image>("ParkingImage").fillAmount);
		Play("touch Truck1 EndPoint", "wait 1.5");
		Assert.InRange(C<Image>("ParkingImage").fillAmount, 0.7f, 0.8f);
	}

	[Fact]
	public void OnLevelSevenTheEndPointsHandOverToTheNextCar()
	{
		Level(7);
		// Each 8.5 s stay at an end point hands over. EndPoint1 swaps Truck3 for Truck2, EndPoint2
		// brings Truck3 back, and only EndPoint3 ends the level.
		Play("touch Truck3 Stop", "wait 5.5", "touch Truck3 EndPoint1", "wait 8.5");
		Assert.True(On("Truck2") && !On("Truck3") && On("EndPoint2"));
		Play("touch Truck2 EndPoint2", "wait 8.5");
		Assert.True(On("Truck3") && On("EndPoint3") && !On("LevelSuccessPanel"));
		Play("touch Truck3 EndPoint3", "wait 8.5");
		Assert.True(On("LevelSuccessPanel"));
		Assert.Equal(8, Pref("UnlockedLevel"));
	}

	[Fact]
	public void CrashesLowerTheDamageBarUntilTheBusCrashes()
	{
		Level(1);
		// A traffic hit given 30 sets the slider to 0.7 to three decimals. The traffic text it
		// shows is hidden again by 2.1 s.
		Play("touch Truck1 TrafficCar 30");
		Assert.Equal(0.7f, C<Slider>("DamageSlider").value, 3);
		Assert.True(On("TrafficText"));
		Play("wait 2.1");
		Assert.False(On("TrafficText"));
		// A hit given 80 fails the level with the Bus Crashed text, and so does touching the water
		// below.
		Play("touch Truck1 DamageObject 80");
		Assert.True(On("LevelFailPanel"));
		Assert.Equal("Bus Crashed", C<Text>("GameOverText").text);
	}

	[Fact]
	public void FallingIntoTheWaterFailsTheLevel()
	{
		Level(1);
		Play("touch Truck1 waterPlane");
		Assert.True(On("LevelFailPanel") && C<BoxCollider>("waterPlane").isTrigger);
		Assert.Equal("Bus Crashed", C<Text>("GameOverText").text);
	}

	[Fact]
	public void TheTimedLevelCountsDownAndFailsAtOneSecond()
	{
		Level(4);
		Play("wait 1");
		// The timer reads 01:29 after one second, so it counts down from 90. At 89 s it shows
		// 00:01 and the level fails, so failure comes at one second rather than zero.
		Assert.Equal("01:29", C<Text>("TimerText").text);
		Play("wait 87");
		Assert.False(On("LevelFailPanel"));
		Play("wait 1");
		Assert.Equal("00:01", C<Text>("TimerText").text);
		Assert.Equal("Time Over", C<Text>("GameOverText").text);
		Assert.True(On("LevelFailPanel"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeBringsTheUIBack()
	{
		Level(1);
		// Pausing sets timeScale to 0, slides the third pause panel to local zero and logs a Pause
		// interstitial. Resuming and waiting 1.1 s restores the gameplay UI.
		Play("press UIManager PauseBtnPressed", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Vector3.zero, Find("PausePanelSlide3").transform.localPosition);
		Assert.Contains("[ads] interstitial: Pause", Log.ToString());
		Play("press UIManager ResumeBtnPressed", "wait 1.1");
		Assert.False(On("PausePanel"));
		Assert.True(On("GameplayUI"));
	}

	[Theory]
	[InlineData("RestartBtnPressed", "GamePlaySceneNew")]
	[InlineData("NextBtnPressed", "LevelSelection")]
	[InlineData("HomeBtnPressed", "MainMenu")]
	public void ThePauseMenuLeavesForItsScene(string button, string scene)
	{
		Level(1);
		Play("press UIManager PauseBtnPressed", "press UIManager " + button);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		string log = Log.ToString();
		// The search starts at the Pause interstitial, so the scene load must be logged after the
		// ad.
		Assert.Contains("scene " + scene, log.Substring(log.IndexOf("interstitial: Pause")));
	}

	[Fact]
	public void LightsSirenAndLiftToggle()
	{
		Level(1);
		Play("press UIManager LightsToggle LightsBtn", "press UIManager SirenToggle");
		// Turning the lights on dims the directional light to 0, shows the truck's lights and
		// switches the button to LightOffIcon.
		Assert.Equal(0f, C<Light>("DirectionalLight").intensity);
		Assert.True(On("Lights") && C<AudioSource>("Siren").isPlaying);
		Assert.Equal("LightOffIcon", C<RawImage>("LightsBtn").texture.name);
		Animation lift = C<Animation>("Truck1");
		// A second lift press at 5 s leaves Liftup playing at speed 0.1 with the LiftDownIcon. A
		// press 5.1 s later runs it at -0.1 with the LiftUpIcon.
		Play("press UIManager LiftUpBtnPressed", "wait 5", "press UIManager LiftUpBtnPressed");
		Assert.True(lift.isPlaying && lift["Liftup"].speed == 0.1f);
		Assert.Equal("LiftDownIcon", C<RawImage>("LiftBtn").texture.name);
		Play("wait 5.1", "press UIManager LiftUpBtnPressed");
		Assert.Equal(-0.1f, lift["Liftup"].speed);
		Assert.Equal("LiftUpIcon", C<RawImage>("LiftBtn").texture.name);
	}

	[Fact]
	public void TheHornSoundsWhileHeldAndLeavesTheSiren()
	{
		Level(1);
		Play("press UIManager SirenToggle", "press UIManager hornSoundPlay");
		Assert.True(C<AudioSource>("Horn").isPlaying);
		Play("press UIManager hornSoundStop");
		Assert.False(C<AudioSource>("Horn").isPlaying);
		// Releasing the horn stops only the horn; the siren keeps playing.
		Assert.True(C<AudioSource>("Siren").isPlaying);
	}

	[Fact]
	public void OnLevelTwoThePoliceStopsTheThief()
	{
		Level(2);
		Assert.Equal(3f, C<Animator>("Police").GetFloat("Speed"));
		Play("wait 2");
		// Within two seconds the police goes from speed 3 to 0 and draws his gun. The thief raises
		// his hands and turns to 270 degrees about y.
		Assert.True(C<Animator>("Police").GetFloat("Speed") == 0 && C<Animator>("Police").GetBool("GunDraw"));
		Assert.True(C<Animator>("Thief").GetBool("handsup"));
		Assert.Equal(270f, Find("Thief").transform.eulerAngles.y, 2);
		Play("press GameManager StartAnimationDone");
		Assert.False(On("LevelIntro"));
		Assert.True(On("BriefingPanel"));
	}

	[Fact]
	public void OnLevelFourTheIntroFiguresWalk()
	{
		Level(4);
		Assert.True(new[] { "Police", "Thief", "Gangster" }.All(n => C<Animator>(n).GetFloat("Speed") == 1f));
	}

	[Fact]
	public void TheIndicatorKeepsBlinking()
	{
		Level(1);
		Renderer light = C<Renderer>("Indicator");
		// Each sample comes after a 0.5 s wait, so the indicator is off at 0.5 s, on at 1 s, and
		// keeps alternating.
		bool[] seen = Enumerable.Range(0, 4).Select(i => { Play("wait 0.5"); return light.enabled; }).ToArray();
		Assert.Equal(new[] { false, true, false, true }, seen);
	}
}
