/*
 * Tests for the crane, containers and boat in scenes 4 and 6, driven by held keys, button presses,
 * touches and waits. Z reads an object's local z position, which is how the crane's travel is
 * measured against its limits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShipTests : World
{
	static float Z(string name) { return Find(name).transform.localPosition.z; }

	[Fact]
	public void TheCraneSwingsRunsAndLiftsBetweenItsLimits()
	{
		Play("load 4", "key D 0.5");
		Quaternion turned = Find("LongArm").transform.rotation;
		// Quaternions are compared through their Euler angles. Holding D for half a second turns
		// the long arm away from 90 degrees about x.
		Assert.NotEqual(Quaternion.Euler(90f, 0f, 0f).eulerAngles, turned.eulerAngles);
		Play("touch Claw Right", "key D 0.5");
		// Once the claw touches Right, the turn-right button hides and D no longer turns the arm.
		Assert.False(On("TurnRightBtn"));
		Assert.Equal(turned.eulerAngles, Find("LongArm").transform.rotation.eulerAngles);
		Play("press Crane MoveRight", "wait 0.5", "press Crane StopMoveRight", "wait 0.5");
		// Half a second of MoveRight, plus half a second after stopping, leaves the crane between
		// z 107 and 108. Right stays 100 below it.
		Assert.InRange(Z("Crane"), 107f, 108f);
		Assert.Equal(Z("Crane") - 100f, Z("Right"), 3);
		Play("key I 3");
		Assert.True(Z("Crane") >= 130f && !On("MoveRightBtn"));
		Play("press Crane MoveLeft", "wait 5");
		Assert.True(Z("Crane") <= 70f && !On("MoveLeftBtn") && On("MoveRightBtn"));
		Play("key W 0.1");
		Assert.False(On("ClawUpBtn"));
		// W hides the claw-up button. Lowering the claw hides claw-down once the claw is at or
		// below y -0.03.
		Play("press Crane Clawdown", "wait 0.2");
		Assert.False(On("ClawDownBtn"));
		Assert.True(Find("Claw").transform.localPosition.y <= -0.03f);
	}

	[Fact]
	public void TheClawCarriesBothContainersAndWinsTheLevel()
	{
		Play("load 4", "touch Claw Container");
		// The claw carries a container as its child and drops it at a fixed world position.
		Assert.Equal("Claw", Find("Container").transform.parent.name);
		Play("touch Claw ContainerPositionObj");
		Assert.Null(Find("Container").transform.parent);
		Assert.Equal(new Vector3(-1873.5f, 5.1f, 22.4f), Find("Container").transform.position);
		Play("touch Claw Container#2", "touch Claw ContainerPositionObj");
		// The second drop unlocks level 6 at once. The success panel, 400 coins and two stars
		// appear only after 2.1 s.
		Assert.Equal(6, Pref("UnlockedLevel"));
		Assert.False(On("LevelSuccessPanel"));
		Play("wait 2.1");
		Assert.True(On("LevelSuccessPanel"));
		Assert.Equal(400, Pref("Coins"));
		Assert.Equal(2, Pref("LevelStars3"));
		Assert.Contains("Coll NAME:Container", Log.ToString());
	}

	[Fact]
	public void TheCountdownRunsOnlyInBoatScene2AndFailsAtOneSecond()
	{
		Play("load 4", "wait 3");
		Assert.False(On("Ocean"));
		// Scene 4 has no countdown. Scene 6 shows 00:59 after 3 s and fails at 00:01 with time
		// stopped.
		Assert.Equal("", C<Text>("TimerText").text);
		Play("load 6", "wait 3");
		Assert.Equal("00:59", C<Text>("TimerText").text);
		Play("wait 58");
		Assert.Equal("00:01", C<Text>("TimerText").text);
		Assert.True(On("LevelFailPanel"));
		Assert.Equal(0f, Time.timeScale);
		Play("wait 0.2");
		Assert.Contains("[ads] video", Log.ToString());
	}

	[Fact]
	public void TheShipLevelStartsPausesAndResumes()
	{
		Play("load 6", "press GameManager StartBtnPressed", "wait 1");
		// Start brings up the in-game UI and briefing popup. Pause swaps the UI for the pause
		// panel at timeScale 0.
		Assert.True(On("InGameUI"));
		Assert.Equal(Vector3.zero, Find("BriefingPopup").transform.localPosition);
		Play("press GameManager PauseBtnPressed");
		Assert.True(On("PausePanel") && !On("InGameUI"));
		Assert.Equal(0f, Time.timeScale);
		Play("press GameManager ResumeBtnPressed", "wait 1.1");
		Assert.True(On("InGameUI") && !On("PausePanel"));
		Play("press GameManager HomeBtnPressed");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheBoatAtItsGoalUnlocksLevelFourAndShowsSuccessAfterItsCamera()
	{
		Play("load 6", "touch Boat Goal");
		// Reaching the goal unlocks level 4 and turns a camera on before the success panel
		// appears.
		Assert.Equal(4, Pref("UnlockedLevel"));
		Assert.True(On("Camera"));
		Play("wait 2.1");
		Assert.True(On("LevelSuccessPanel"));
		Assert.Equal(400, Pref("Coins"));
	}

	[Fact]
	public void TheBoatAndTheCraneNeverLowerProgress()
	{
		PlayerPrefs.SetInt("UnlockedLevel", 8);
		Play("load 6", "touch Boat Goal");
		// Wins in both scenes leave a higher UnlockedLevel of 8 unchanged.
		Assert.Equal(8, Pref("UnlockedLevel"));
		Play("load 4", "touch Claw Container", "touch Claw ContainerPositionObj", "touch Claw Container#2", "touch Claw ContainerPositionObj");
		Assert.Equal(8, Pref("UnlockedLevel"));
	}
}
