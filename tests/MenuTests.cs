/*
 * Covers the main menu at level 0, from a new install. It checks the first-start money and
 * defaults, the reveal of the menu items and the music, sounds and camera drift, names and
 * language, sign-in, settings, palmares, the shop packs, the review and like rewards, and
 * equipment. Several tests go to the garage and press Escape to load level 0 again. That way the
 * menu shows prefs the test changed after the first load.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void FirstStartGivesMoneyAndDefaultsOnceAndSetsQuality()
	{
		Start(0);
		// A first start sets sghei to 100100100, saves the four setting keys and sets quality 5.
		// The next load shows the new money, and graphics 1 gives quality 0. A saved name also
		// brings up containerSetLanguage.
		Assert.Equal("100100100", Text("moneyDisplay"));
		Assert.All(new[] { "steering", "audioMute", "graphics", "damage" }, key => Assert.True(PlayerPrefs.HasKey(key)));
		Assert.True(Open("GPlusConnect"));
		Assert.False(Open("containerSetLanguage"));
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		PlayerPrefs.SetInt("sghei", 7);
		PlayerPrefs.SetInt("graphics", 1);
		PlayerPrefs.SetString("nome", "ROSSI");
		Play("click Menu openGarage", "key escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("7", Text("moneyDisplay"));
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.True(Open("containerSetLanguage"));
	}

	[Fact]
	public void RulerRevealsOnceAndMusicStaysAcrossMenusUntilAStage()
	{
		Start(0);
		Assert.True(Open("discThing"));
		Assert.False(Open("menThings0"));
		// ShowMenu swaps discThing for the menu items, and they are already shown on the return
		// from the garage. The single Music object survives that round trip but is gone once a
		// championship stage loads.
		Play("click Ruler ShowMenu");
		Assert.True(Open("menThings9"));
		Assert.False(Open("discThing"));
		GameObject music = Example.Find("Music");
		Play("click Menu openGarage", "click Garage BackButton");
		Assert.True(Open("menThings0"));
		Assert.Same(music, Engine.Objects.Single(go => go.name == "Music"));
		PlayerPrefs.SetInt("SelectedCar", 0);
		Play("click Menu JSpecChamp");
		Assert.DoesNotContain(Engine.Objects, go => go.name == "Music");
	}

	[Fact]
	public void SoundsPlayAndTheCameraAndShowcaseMove()
	{
		Start(0);
		// Each sound is written to the log. After 100 seconds the camera has drifted off the
		// origin by less than 0.08, and the showcase has turned at least 30 degrees.
		Play("click Menu confirmSound", "click Menu coinDrop", "wait 100");
		Assert.Contains("Sound OkSound", Log.ToString());
		Assert.Contains("Sound CoinDrop", Log.ToString());
		Assert.NotEqual(new Vector3(), Get<Transform>("Camera").position);
		Assert.InRange(Get<Transform>("Camera").position.magnitude, 0, 0.08f);
		Assert.True(Get<Transform>("Showcase").localEulerAngles.y >= 30);
	}

	[Fact]
	public void NamesAreSavedUpperCaseAndTheLanguageIsChosen()
	{
		Start(0);
		// Names are saved upper case as nome and nomeCo. Setting both swaps the name fields for
		// flags.
		Play("type driverName mario rossi", "click Menu SetPlayerName", "type coDriverName luca", "click Menu SetCoDriverName");
		Assert.Equal("MARIO ROSSI", PlayerPrefs.GetString("nome"));
		Assert.Equal("LUCA", PlayerPrefs.GetString("nomeCo"));
		Assert.False(Open("drivername") || Open("codrivername"));
		Assert.True(Open("driverFlag") && Open("coDriverFlag"));
		Play("click Menu ShutPanelName");
		Assert.False(Open("confirmName") || Open("ProcessoNome"));
		Assert.True(Open("drivername") && Open("containerSetLanguage"));
		string[] setters = { "SetUk", "SetEs", "SetIt", "SetPr" };
		// Each language button stores its index in naviLanguage, SetUk 0 through SetPr 3, and
		// opens the confirmation. ShutLanguageMenu between rounds brings the chooser back.
		for (int code = 0; code < 4; code++) {
			Play("click Menu ShutLanguageMenu", "click Menu OpenLanguageMenu", "click Menu " + setters[code]);
			Assert.Equal(code, Int("naviLanguage"));
			Assert.False(Open("ChoseLanguage"));
			Assert.True(Open("confirmLanguage"));
		}
		Play("click Menu ShutLanguageMenu");
		Assert.False(Open("confirmLanguage") || Open("containerSetLanguage"));
		Assert.True(Open("ChoseLanguage"));
	}

	[Fact]
	public void SignInReachesOnlyTheLiveMenuConnectsDisconnectsAndShowsTheBoard()
	{
		Start(0);
		UILabel left = Get<UILabel>("userName");
		// The label taken before the garage round trip reads empty afterwards. The first
		// showLeaderboard only signs in, showing the system user name and opening ProcessoNome;
		// the second press shows the boards.
		Play("click Menu openGarage", "key escape", "click Menu showLeaderboard");
		Assert.Equal("", left.text);
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.Equal(Environment.UserName, Text("userName"));
		Assert.True(Open("ProcessoNome"));
		Play("click Menu showLeaderboard");
		Assert.Contains("Leaderboards shown", Log.ToString());
		// ConnectToPlus toggles the sign-in. Signing out shows Disconnected and Login and removes
		// firstConn. Signing in again sets firstConn to 1 and hides GPlusConnect.
		Play("click Menu ConnectToPlus");
		Assert.Equal("Disconnected", Text("userName"));
		Assert.Equal("Login", Text("inOrOut"));
		Assert.False(PlayerPrefs.HasKey("firstConn"));
		Play("click Menu ConnectToPlus");
		Assert.Equal("Logout", Text("inOrOut"));
		Assert.False(Open("GPlusConnect"));
		Assert.Equal(1, Int("firstConn"));
	}

	[Fact]
	public void ShuttingTheSignInPanelAsksForANameAndLaterStartsConnect()
	{
		Start(0);
		// Shutting the sign-in panel moves on to naming. With firstConn saved, returning to the
		// menu signs in without a click.
		Play("click Menu ShutGplusPanel");
		Assert.False(Open("GPlusConnect"));
		Assert.True(Open("ProcessoNome"));
		Start(0);
		PlayerPrefs.SetInt("firstConn", 1);
		Play("click Menu openGarage", "key escape");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.Equal(Environment.UserName, Text("userName"));
		Assert.Equal("Logout", Text("inOrOut"));
		Assert.False(Open("GPlusConnect"));
	}

	[Fact]
	public void SettingsShowWhatIsSavedAndSaveWhatIsChosen()
	{
		New();
		PlayerPrefs.SetInt("steering", 1);
		PlayerPrefs.SetInt("audioMute", 1);
		PlayerPrefs.SetInt("graphics", 2);
		PlayerPrefs.SetInt("damage", 1);
		PlayerPrefs.SetFloat("sense", 0.05f);
		Load(0);
		// Buttons mirror the saved values. Graphics 2 leaves graphUltra Normal and graphHi
		// Disabled, and sense 0.05 puts the slider at 0.
		Play("click Menu openSettings");
		Assert.Equal(UIButtonColor.State.Normal, Get<UIButton>("tilt").state);
		Assert.Equal(UIButtonColor.State.Normal, Get<UIButton>("mute").state);
		Assert.Equal(UIButtonColor.State.Normal, Get<UIButton>("graphUltra").state);
		Assert.Equal(UIButtonColor.State.Disabled, Get<UIButton>("graphHi").state);
		Assert.Equal(UIButtonColor.State.Normal, Get<UIButton>("damOff").state);
		Assert.Equal(0, Get<UISlider>("sensitPerc").value);
		// SetSense with the slider unmoved keeps 0.05. Touch and damage write 0, and muting drops
		// the volume to 0.
		Play("click settingsWindow SetSense", "click settingsWindow SetTouch", "click settingsWindow MuteSounds", "click settingsWindow Damaging");
		Assert.Equal(0.05f, PlayerPrefs.GetFloat("sense"));
		Assert.Equal(0, Int("steering") + Int("damage"));
		Assert.Equal(0, AudioListener.volume);
		// LiveSounds restores volume 1 and writes audioMute 0. SetGraphicsLow gives quality 0 and
		// graphics 1, and SetGraphicsHigh gives quality 5.
		Play("click settingsWindow LiveSounds", "click settingsWindow SetGraphicsLow");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, Int("audioMute"));
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(1, Int("graphics"));
		Play("click settingsWindow SetGraphicsHigh");
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Play("slide sensitPerc 0.3", "click settingsWindow SetSense");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("sense"));
		Play("click Menu closeSettings", "click Menu openSettings");
		Assert.Equal(UIButtonColor.State.Normal, Get<UIButton>("touch").state);
		Assert.Equal(UIButtonColor.State.Normal, Get<UIButton>("graphHi").state);
		Assert.Equal(UIButtonColor.State.Disabled, Get<UIButton>("damOff").state);
	}

	[Fact]
	public void PalmaresShowsTitlesStagesAndTheRoundedAceFactor()
	{
		New();
		// The ace factor is stages won over stages made as a rounded percent: 2 / 3 = 66.7 shows
		// as 67%.
		PlayerPrefs.SetInt("sspecwon", 2);
		PlayerPrefs.SetInt("stageswon", 2);
		PlayerPrefs.SetInt("stagemade", 3);
		Load(0);
		Play("click Menu OpenPalmares");
		Assert.Equal("S-SPEC CHAMPIONSHIPS WON: 2", Text("sspec"));
		Assert.Equal("STAGES WON:2", Text("stagewon"));
		Assert.Equal("STAGES COMPLETED: 3", Text("stagemade"));
		Assert.Equal("ACE FACTOR: 67%", Text("averagepos"));
	}

	[Theory]
	[InlineData("BuySmall", "small_pack", 50000)]
	[InlineData("BuyMedium", "medium_pack", 100000)]
	[InlineData("BuyLarge", "large_pack", 450000)]
	[InlineData("BuyKing", "king_pack", 1000000)]
	public void ShopPaysOnlyForAPaidPackAndConsumesIt(string button, string sku, int coins)
	{
		// An unpaid pack leaves SmallPackPrice empty and the money unchanged. Once the pack is
		// marked paid, the same button adds its coins, from 50000 for small up to 1000000 for
		// king, and consumes it, so it no longer counts as purchased.
		Start(0);
		Play("click Menu openShop", "click Shop " + button);
		Assert.Equal("", Text("SmallPackPrice"));
		Assert.Equal(100100100, Int("sghei"));
		AndroidInAppPurchaseManager.Client.Inventory.MarkPaid(sku);
		Play("click Shop " + button);
		Assert.Equal(100100100 + coins, Int("sghei"));
		Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(sku));
	}

	[Fact]
	public void ReviewAndLikePayOnceAndHideTheirWindows()
	{
		Start(0);
		// Review and like together pay 1800 and open a store link. After the next load both
		// windows stay hidden.
		Play("click Shop ReviewGame", "click Shop LikeFbPage");
		Assert.Equal(100100100 + 1800, Int("sghei"));
		Assert.Contains("OpenURL http://play.google.com", Log.ToString());
		Play("click Menu openGarage", "key escape");
		Assert.False(Open("ReviewWind") || Open("LikeWind"));
	}

	[Fact]
	public void EquipItemsEquipsTheKnownItemsOnceAndSkipsTheUnknown()
	{
		Start(0);
		// The Equipment object's EquipItems equips items 1 and 2, each within its level bounds and
		// with a quality from 0 to 11. It logs that id 3 can't be resolved and is then gone from
		// the object.
		var items = Get<InvEquipment>("Equipment").equippedItems;
		Assert.Equal(new[] { 1, 2 }, items.Select(item => item.baseItem.id));
		Assert.All(items, item => Assert.InRange(item.itemLevel, item.baseItem.minItemLevel, item.baseItem.maxItemLevel));
		Assert.All(items, item => Assert.InRange((int)item.quality, 0, 11));
		Assert.Contains("Can't resolve the item ID of 3", Log.ToString());
		Assert.Null(Get<EquipItems>("Equipment"));
	}
}
