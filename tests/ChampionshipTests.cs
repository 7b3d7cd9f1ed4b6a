/*
 * Drives the championship flow from the main menu (level 0) into stages and standings. It covers
 * choosing or continuing a championship, the car checks that lead to the garage (level 32) or to a
 * need dialog, a stage's rivals and timing, the standings after it, and the loading scene.
 * Progress lives in PlayerPrefs keys such as StageComputed, ChampionshipType and tempiAccum. Tests
 * seed these keys before loading a level so they can start partway through a championship.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class ChampionshipTests
{
	[Fact]
	public void GoToChampsOpensTheTypesOrTheContinueDialogWithTheStage()
	{
		Start(0);
		Play("click Menu GoToChamps");
		Assert.True(Open("ChampionshipType"));
		// With a saved StageComputed of 8 and type 1, GoToChamps offers to continue at Rally of
		// Finland Stage 3 instead of listing the types. FaiNewComunque then falls back to the type
		// list.
		PlayerPrefs.SetInt("StageComputed", 8);
		PlayerPrefs.SetInt("ChampionshipType", 1);
		Play("click Menu CloseChampType", "click Menu openGarage", "key escape", "click Menu GoToChamps");
		Assert.True(Open("confirmChamp"));
		Assert.False(Open("ChampionshipType"));
		Assert.Equal("Rally of Finland Stage 3", Text("currentStage"));
		Play("click Menu FaiNewComunque");
		Assert.True(Open("ChampionshipType"));
	}

	[Theory]
	[InlineData("NewJChamp", 2, 0)]
	[InlineData("NewSChamp", 3, 1)]
	[InlineData("NewBChamp", 10, 2)]
	[InlineData("JSpecChamp", 10, 0)]
	[InlineData("SSpecChamp", 0, 1)]
	[InlineData("BSpecChamp", 0, 2)]
	public void ANewChampionshipWithAFittingCarReachesStageOne(string method, int car, int type)
	{
		New();
		PlayerPrefs.SetInt("SelectedCar", car);
		PlayerPrefs.SetInt("RallyChampsDone", 3);
		Load(0);
		Play("click Menu " + method);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Italy 1", Application.loadedLevelName);
		Assert.Equal(type, Int("ChampionshipType"));
		Assert.False(PlayerPrefs.HasKey("RallyChampsDone"));
	}

	[Theory]
	[InlineData("NewJChamp", 3, "needJChamp")]
	[InlineData("NewSChamp", 2, "needSChamp")]
	[InlineData("NewSChamp", 9, "needSChamp")]
	[InlineData("NewBChamp", 8, "needBChamp")]
	public void AnUnfittingCarOpensItsNeedAndNoCarGoesToTheGarageKeepingThePoints(string method, int car, string need)
	{
		Start(0);
		PlayerPrefsX.SetIntArray("PuntiPiloti", new[] { 5 });
		Play("click Menu " + method);
		Assert.Equal(32, Application.loadedLevel);
		PlayerPrefs.SetInt("SelectedCar", car);
		Play("key escape", "click Menu " + method);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Open(need));
		Assert.Equal(new[] { 5 }, PlayerPrefsX.GetIntArray("PuntiPiloti"));
		Play("click Menu shutJSChamp");
		Assert.False(Open(need));
	}

	[Theory]
	[InlineData(1, 8, 9)]
	[InlineData(0, 4, 7)]
	[InlineData(0, 3, 4)]
	public void ContinueGoesToTheNextStageWithTheCarUsed(int type, int done, int level)
	{
		New();
		PlayerPrefs.SetInt("ChampionshipType", type);
		PlayerPrefs.SetInt("StageComputed", done);
		PlayerPrefs.SetInt("AutoUsata", 4);
		PlayerPrefsX.SetFloatArray("tempiAccum", new float[10]);
		Load(0);
		Play("click Menu GoToChamps", "click Menu ContinueChamp");
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(4, Int("SelectedCar"));
	}

	[Fact]
	public void AStageRanksTheRivalsAndTimesThePlayer()
	{
		New();
		PlayerPrefs.SetInt("SelectedCar", 2);
		// Slots 0 to 8 are the rivals' accumulated times and slot 9 is the player's. noHack is
		// gone once the stage loads.
		PlayerPrefsX.SetFloatArray("tempiAccum", new float[] { 9, 9, 7, 6, 5, 4, 3, 2, 1, 0 });
		PlayerPrefs.SetInt("StageComputed", 1);
		PlayerPrefs.SetInt("noHack", 1);
		Load(2);
		Assert.False(PlayerPrefs.HasKey("noHack"));
		// The ranking before the stage uses tempiAccum. Slots 0 and 1 tie on 9 and share 9th
		// place, and slot 9 with 0 is 1st. Row 0 sits at x = 500 × 8.
		Assert.Equal("9", Text("posizione0"));
		Assert.Equal("9", Text("posizione1"));
		Assert.Equal("1", Text("posizione9"));
		Assert.Equal(500 * 8, Get<Transform>("posizioni0").localPosition.x);
		Assert.Equal("ARIOLIS 00:09:000", Text("Piloti0"));
		float[] rivals = PlayerPrefsX.GetFloatArray("tempiStage");
		// Rival i gets a stage time from 144 to 145 + i seconds. Both the 100-second and the later
		// 110-second runs therefore win.
		for (int i = 0; i < 9; i++) Assert.InRange(rivals[i], 144, 144 + i + 1);
		Play("click Camera ChangePOV", "hit Start", "wait 100", "hit Finish");
		Assert.Equal("Stage completed in: 01:40:000", Text("mostraTempoInit"));
		// Finishing raises StageComputed to 2, stores car 2 as AutoUsata, counts one stage won and
		// one made, and adds 100 to slot 9's 0.
		Assert.Equal(2, Int("StageComputed"));
		Assert.Equal(2, Int("AutoUsata"));
		Assert.Equal(1, Int("stageswon"));
		Assert.Equal(1, Int("stagemade"));
		Assert.Equal(100, PlayerPrefsX.GetFloatArray("tempiAccum")[9]);
		// The standings stay hidden at 3.8 seconds after the finish and appear by 4.
		Play("wait 3.8");
		Assert.False(Open("GameRoot"));
		Assert.False(Open("StandingGroup"));
		Play("wait 0.2");
		Assert.True(Open("StandingGroup"));
		Assert.Equal("1", Text("posizioniDopoNum9"));
		Assert.Equal(400, Get<Transform>("posizioniDopo9").localPosition.y);
		Assert.Equal("01:40:000", Text("TempiAccumulatiFinali9"));
		Play("click Finish CambiaClass");
		Assert.Equal("This stage", Text("Standing"));
		// CambiaClass toggles between this stage's times, where rival 0 shows about 2:24, and the
		// aggregate.
		Assert.StartsWith("02:24:", Text("TempiAccumulatiFinali0"));
		Assert.Equal("01:40:000", Text("TempiAccumulatiFinali9"));
		Play("click Finish CambiaClass");
		Assert.Equal("Aggregate", Text("Standing"));
		Play("click Finish Ripeti");
		Assert.Equal(2, Application.loadedLevel);
		// Ripeti keeps the rival times already rolled for this stage.
		Assert.Equal(rivals.Take(9), PlayerPrefsX.GetFloatArray("tempiStage").Take(9));
		Play("hit Start", "wait 110", "hit Finish");
		// The 110-second retry replaces the stage's 100 in slot 9 rather than adding to it, and it
		// counts a second win.
		Assert.Equal(110, PlayerPrefsX.GetFloatArray("tempiAccum")[9]);
		Assert.Equal(2, Int("stageswon"));
		Play("click Finish CaricaProssimoLiv");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ASlowerFinishCountsTheStageButNotAWinAndARetryRollsTheRivalsAgain()
	{
		Start(7);
		// The 150-second run is slower than every rival, so it counts as made but not won. After
		// the retry, slot 0 still holds a single 144 to 145 stage time and slot 9 holds 100, not
		// 250.
		Play("hit Start", "wait 150", "hit Finish", "hit Finish");
		Assert.Equal(0, Int("stageswon"));
		Assert.Equal(1, Int("stagemade"));
		Assert.Equal(150, PlayerPrefsX.GetFloatArray("tempiAccum")[9]);
		Play("click Finish Ripeti", "hit Start", "wait 100", "hit Finish");
		Assert.Equal(1, Int("stageswon"));
		Assert.InRange(PlayerPrefsX.GetFloatArray("tempiAccum")[0], 144, 145);
		Assert.Equal(100, PlayerPrefsX.GetFloatArray("tempiAccum")[9]);
	}

	[Theory]
	[InlineData(0, 4, 31)]
	[InlineData(1, 4, 5)]
	public void TheNextStageOrTheStandingsFollow(int type, int stage, int next)
	{
		New();
		PlayerPrefs.SetInt("ChampionshipType", type);
		PlayerPrefsX.SetFloatArray("tempiAccum", new float[10]);
		Load(stage);
		Play("click Finish CaricaProssimoLiv");
		Assert.Equal(next, Application.loadedLevel);
	}

	[Fact]
	public void LoadingSceneLoadsTheLevelAskedFor()
	{
		New();
		// LivelloDaCaricare picks the level that the loading scene 34 opens; here it is 32, the
		// garage.
		loadHandler.LivelloDaCaricare = 32;
		Load(34);
		Assert.Equal("Garage", Application.loadedLevelName);
	}
}
