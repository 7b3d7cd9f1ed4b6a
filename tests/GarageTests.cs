/*
 * Exercises the garage scene at level 32: browsing cars, buying or selecting one, the shop offer
 * when money is short, and Escape closing dialogs before leaving to the menu. Money is the sghei
 * key and ownership the purchasedN keys. A start from the menu on a new install has 100100100 to
 * spend.
 */
using UnityEngine;
using Xunit;
using static Game;

public class GarageTests
{
	[Fact]
	public void NextAndPreviousWrapAroundWithEachCarsStats()
	{
		Start(32);
		Assert.Equal("TRACTION: FWD", Text("traction"));
		Assert.True(Open("jspecLb") && Open("bills"));
		// Car 0 is turned to 77 degrees so the check below can see that the next car shown keeps
		// at least that turn.
		Get<Transform>("Car0").rotation = new Quaternion { eulerAngles = new Vector3(0, 77, 0) };
		// Previous from car 0 wraps to car 10. Two Next presses from there wrap through 0 to car
		// 1.
		Play("click Garage AutoPrecedente");
		Assert.False(Open("Car0"));
		Assert.True(Open("Car10") && Open("bspecLb"));
		Assert.Equal("250000", Text("ButtonLab"));
		Assert.Equal("910 KG", Text("weight"));
		Assert.True(Get<Transform>("Car10").localEulerAngles.y >= 77);
		Play("click Garage AutoSeguente", "click Garage AutoSeguente");
		Assert.True(Open("Car1"));
		Assert.Equal("45000", Text("ButtonLab"));
		Assert.Equal("POWER: 218 HP", Text("power"));
	}

	[Fact]
	public void BuyingDeductsThePriceAndSelectsTheCar()
	{
		Start(0);
		// Three Next presses reach car 3, priced 90500. Confirming subtracts that price from
		// 100100100 and marks car 3 purchased and selected. The garage then opens on car 3.
		Play("click Menu openGarage", "click Garage AutoSeguente", "click Garage AutoSeguente", "click Garage AutoSeguente", "click Garage PurchaseOrSelect");
		Assert.True(Open("confirmPurchase"));
		Play("click Garage ConfirmPurchase");
		Assert.Equal(100100100 - 90500, Int("sghei"));
		Assert.Equal(1, Int("purchased3"));
		Assert.Equal(3, Int("SelectedCar"));
		Assert.Equal("CURRENT", Text("ButtonLab"));
		Assert.True(Open("own") && Open("sspecLb"));
		Assert.False(Open("bills") || Open("confirmPurchase"));
		Play("click Garage BackButton", "click Menu openGarage");
		Assert.True(Open("Car3"));
		Assert.False(Open("Car0"));
	}

	[Fact]
	public void MoneyNotAboveThePriceOpensTheShop()
	{
		New();
		// With only 40000, buying car 0 opens the shop offer instead of the purchase dialog.
		// OpenShop goes to the menu with the purchase window open, and closing it returns to the
		// garage and clears OpenPurchase.
		PlayerPrefs.SetInt("sghei", 40000);
		Load(32);
		Play("click Garage PurchaseOrSelect");
		Assert.True(Open("confirmShop"));
		Assert.False(Open("confirmPurchase"));
		Play("click Garage OpenShop");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Open("purchaseWindow"));
		Play("click Menu closeShop");
		Assert.Equal(32, Application.loadedLevel);
		Assert.False(MenuHandling.OpenPurchase);
	}

	[Fact]
	public void AnOwnedCarIsSelectedWithoutPaying()
	{
		New();
		// An owned car shows SELECT and the chosen one CURRENT. Choosing costs nothing, so sghei
		// stays 0 on this new install.
		PlayerPrefs.SetInt("purchased0", 1);
		PlayerPrefs.SetInt("purchased1", 1);
		PlayerPrefs.SetInt("SelectedCar", 0);
		Load(32);
		Play("click Garage AutoSeguente");
		Assert.Equal("SELECT", Text("ButtonLab"));
		Play("click Garage PurchaseOrSelect");
		Assert.Equal(1, Int("SelectedCar"));
		Assert.Equal("CURRENT", Text("ButtonLab"));
		Assert.Equal(0, Int("sghei"));
		Play("click Garage AutoPrecedente");
		Assert.Equal("SELECT", Text("ButtonLab"));
	}

	[Fact]
	public void EscapeHeldClosesTheOpenDialogThenAPressLeaves()
	{
		Start(0);
		Play("click Menu openGarage", "click Garage PurchaseOrSelect");
		// Escape pressed with a count of 2 only closes the purchase dialog and stays in the
		// garage. One press closes the shop offer, and the next one returns to level 0.
		Engine.Press(KeyCode.Escape, 2);
		Assert.False(Open("confirmPurchase"));
		Assert.Equal(32, Application.loadedLevel);
		PlayerPrefs.SetInt("sghei", 0);
		Play("click Garage PurchaseOrSelect", "key escape");
		Assert.False(Open("confirmShop"));
		Assert.Equal(32, Application.loadedLevel);
		Play("key escape");
		Assert.Equal(0, Application.loadedLevel);
	}
}
