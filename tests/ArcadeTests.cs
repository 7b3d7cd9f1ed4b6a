/*
 * Plays the arcade side of the game through the Game helpers: a stage started from the arcade
 * country menu and judged against its target time, and the arcade menu at level 33, which shows
 * records and unlocks stages from saved times. Every test starts from a new install, so only what
 * it sets or plays is saved.
 */
using UnityEngine;
using Xunit;
using static Game;

public class ArcadeTests
{
	[Fact]
	public void AnArcadeStagePaysByTheTargetAndKeepsTheBestRecord()
	{
		Start(33);
		Play("click Italy GoToStageOne");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Open("preRootClassific") || Open("prevAggre"));
		Play("hit Start", "wait 100", "hit Finish", "hit Finish");
		// A 100-second run beats the 120-second target. It pays 1000, saves 100 as Time1, and
		// submits 100 × 1000 = 100000, the time in milliseconds.
		Assert.Equal("1000", Text("prize"));
		Assert.Equal(1000, Int("sghei"));
		Assert.Equal(100, PlayerPrefs.GetFloat("Time1"));
		Assert.Equal("Your time: 01:40:000", Text("yourTimeLb"));
		Assert.Equal("Target time: 02:00:000", Text("targetTimeLb"));
		Assert.Contains("Score 100000 submitted to c1", Log.ToString());
		Assert.True(Open("ArcadeRoot"));
		Play("wait 3");
		Assert.True(Open("pass"));
		Assert.False(Open("GameRoot") || Open("fail"));
		// The retry takes exactly the 120-second target, which does not count as beating it. It
		// pays 250, shows fail, and leaves the faster 100 in Time1, while the money adds up to
		// 1000 + 250 = 1250.
		Play("click Finish Ripeti", "hit Start", "wait 120", "hit Finish", "wait 3");
		Assert.Equal("250", Text("prize"));
		Assert.Equal(1250, Int("sghei"));
		Assert.True(Open("fail"));
		Assert.Equal(100, PlayerPrefs.GetFloat("Time1"));
		Play("click Finish CaricaMenuArcade");
		Assert.Equal(33, Application.loadedLevel);
	}

	[Fact]
	public void TheMenuShowsRecordsAndOpensOnlyBeatenStages()
	{
		New();
		PlayerPrefs.SetFloat("Time2", 130);
		Load(33);
		// Record slot n shows Time(n+1): Time2 = 130 seconds reads 02:10:000 on slot 1. Slot 0 has
		// no saved time, so it shows dashes.
		Assert.Equal("02:10:000", Text("ItalyStageRecord1"));
		Assert.Equal("--:--.---", Text("ItalyStageRecord0"));
		Assert.Equal("02:00:000", Text("ItalyStageTarget5"));
		Assert.False(Open("ItalyCoppa1") || Open("Italyreward2"));
		Assert.True(Open("Italylucchetto2"));
		// Both stages are still locked, so neither button leaves the menu.
		Play("click Italy GoToStageTwo", "click Finland GoToStageOne");
		Assert.Equal(33, Application.loadedLevel);
		Play("click Italy Back");
		Assert.False(Open("Italy"));
		Assert.True(Open("Countries"));
		PlayerPrefs.SetFloat("Time1", 119);
		PlayerPrefs.SetFloat("Time6", 90);
		Load(33);
		// A Time1 of 119 is under the 120 target, so cup 0 shows and slot 1 unlocks. A Time6 of 90
		// does the same for slots 5 and 6, and also opens Finland's first stage, which then loads
		// level 7.
		Assert.True(Open("ItalyCoppa0") && Open("Italyreward1") && Open("ItalyCoppa5"));
		Assert.False(Open("Italylucchetto1") || Open("Italylucchetto6"));
		Assert.False(Open("Finlandlucchetto0"));
		Assert.True(Open("Finlandreward0"));
		Play("click Italy GoToStageTwo");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(StageArcade.ArcadeMode);
		Load(33);
		Play("click Finland GoToStageOne");
		Assert.Equal(7, Application.loadedLevel);
	}
}
