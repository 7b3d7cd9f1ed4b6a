/*
 * Drives the standings scene at level 31, which closes each rally. It ranks drivers by accumulated
 * time and awards points. Each ShowProgressive steps through rally points, overall standings and
 * the reward, then pays and either loads the next rally or ends the season. The Standings helper
 * seeds a player named ME with flag 5 and 1000 money, and by default a time of 250, third behind
 * 100 and 200.
 */
using UnityEngine;
using Xunit;
using static Game;

public class StandingsTests
{
	/// <summary>The rally's standings with the player third on time: slots 1 and 2 faster.</summary>
	static void Standings(int type, int ralliesDone, int[] points, float[] times = null)
	{
		New();
		PlayerPrefs.SetInt("ChampionshipType", type);
		PlayerPrefs.SetInt("RallyChampsDone", ralliesDone);
		PlayerPrefs.SetInt("sghei", 1000);
		PlayerPrefs.SetInt("ftimer", 1);
		PlayerPrefs.SetString("nome", "ME");
		PlayerPrefs.SetInt("DriverFlag", 5);
		PlayerPrefsX.SetIntArray("PuntiPiloti", points);
		PlayerPrefsX.SetFloatArray("tempiAccum", times ?? new float[] { 300, 100, 200, 400, 500, 600, 700, 800, 900, 250 });
		Load(31);
	}

	[Theory]
	[InlineData(0, "BASTION", 6000)]
	[InlineData(1, "NEUFELLE", 12000)]
	[InlineData(2, "TAUVONEN", 15600)]
	public void ARallysStandingsRankAddPointsShowStepsAndPay(int type, string winner, int prize)
	{
		// Points go by rank: slot 1 with 100 gets 25, slot 2 gets 18, the player 15, slot 0 with
		// 300 gets 12, and slot 8 with 900 gets 0. RallyChampsDone rises to 1.
		Standings(type, 0, new int[10]);
		Assert.Equal("Rally of Italy Standings", Text("rallyOf"));
		Assert.Equal("ME", Text("nomi2"));
		Assert.Equal("5", Get<UISprite>("bandiere2").spriteName);
		// Row 2 is the player, with 250 seconds shown as 04:10:000.
		Assert.Equal("04:10:000", Text("tempiString2"));
		Assert.Equal(new[] { 12, 25, 18, 10, 8, 6, 4, 2, 0, 15 }, PlayerPrefsX.GetIntArray("PuntiPiloti"));
		Assert.Equal(1, Int("RallyChampsDone"));
		Play("click Standings ShowProgressive");
		Assert.Equal("Rally of Italy Points", Text("didascalia"));
		Assert.Equal("18", Text("tempiString1"));
		Play("click Standings ShowProgressive");
		Assert.Equal("Overall Standings", Text("didascalia"));
		Assert.Equal(winner, Text("nomi0"));
		Assert.Equal("15", Text("tempiString2"));
		Play("click Standings ShowProgressive");
		Assert.False(Open("roots0"));
		Assert.True(Open("roots1"));
		Assert.Equal("Rally of Italy - Reward", Text("paycheckOf"));
		Assert.Equal("3rd", Text("positionEnd") + Text("posSuff"));
		// Third place pays 6000, 12000 or 15600 for types 0 to 2 on top of the 1000 held. The next
		// step banks it and loads level 7.
		Assert.Equal("" + prize, Text("premioLb"));
		Assert.Equal("" + (1000 + prize), Text("sgheiLb"));
		Assert.Contains("Sound Swhosh", Log.ToString());
		Play("click Standings ShowProgressive");
		Assert.Equal(1000 + prize, Int("sghei"));
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void TiedTimesShareARankAndItsPointsAndAPaidEventPaysNoMore()
	{
		// Slots 0 and 1 tie on 100 and both get 25, and the second row's name is blank. The player
		// stays third with 15.
		Standings(1, 1, new int[10], new float[] { 100, 100, 300, 400, 500, 600, 700, 800, 900, 250 });
		int[] points = PlayerPrefsX.GetIntArray("PuntiPiloti");
		Assert.Equal(25, points[0]);
		Assert.Equal(25, points[1]);
		Assert.Equal(15, points[9]);
		Assert.Equal("", Text("nomi1"));
		Play("click Standings ShowProgressive", "click Standings ShowProgressive", "click Standings ShowProgressive");
		Assert.Equal("Rally of Finland - Reward", Text("paycheckOf"));
		// With noHack set before the last step, the money stays 1000, and level 13 still loads
		// after the Finland rally.
		PlayerPrefs.SetInt("noHack", 1);
		Play("click Standings ShowProgressive");
		Assert.Equal(1000, Int("sghei"));
		Assert.Equal(13, Application.loadedLevel);
	}

	[Fact]
	public void ATypeZeroSeasonEndsAfterItsFourthRallyWithItsPrize()
	{
		// Type 0 with three rallies done ends after this one. The player tops the table on 50 + 15
		// = 65 points and the season prize is 20000. 1000 + 6000 + 20000 = 27000 is shown and
		// banked, jspecwon counts the title, and the progress keys are cleared.
		Standings(0, 3, new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 50 });
		Play("click Standings ShowProgressive", "click Standings ShowProgressive", "click Standings ShowProgressive", "click Standings ShowProgressive");
		Assert.Equal(31, Application.loadedLevel);
		Assert.True(Open("roots2"));
		Assert.Equal("Season completed!", Text("paycheckOfFinal"));
		Assert.Equal("1st", Text("positionEndFinal") + Text("posStuffFinale"));
		Assert.Equal(1, Int("jspecwon"));
		Assert.Equal("20000", Text("premioLbFinal"));
		Assert.Equal("27000", Text("sgheiLbFinal"));
		Play("click Standings CampionatoFinito");
		Assert.Equal(27000, Int("sghei"));
		Assert.False(PlayerPrefs.HasKey("RallyChampsDone") || PlayerPrefs.HasKey("StageComputed"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData(1, 3, 25)]
	[InlineData(2, 4, 31)]
	public void OtherSeasonsGoOnToAFifthRallyThenEnd(int type, int ralliesDone, int level)
	{
		// Type 1 after three rallies goes on to level 25, while type 2 after four stays at 31 with
		// the final. There the player's 60 + 15 = 75 is second to slot 0's 90 + 12 = 102, the
		// final prize shows 35100, and bspecwon stays 0.
		Standings(type, ralliesDone, new[] { 90, 40, 0, 0, 0, 0, 0, 0, 0, 60 });
		Play("click Standings ShowProgressive", "click Standings ShowProgressive", "click Standings ShowProgressive", "click Standings ShowProgressive");
		Assert.Equal(level, Application.loadedLevel);
		if (level == 31) {
			Assert.Equal("2nd", Text("positionEndFinal") + Text("posStuffFinale"));
			Assert.Equal("35100", Text("premioLbFinal"));
			Assert.Equal(0, Int("bspecwon"));
		}
	}
}
