/*
 * Tests for currency, the language popup, level selection and the shop. Each sets PlayerPrefs,
 * then either calls Currency directly or loads a menu scene and drives it with Play commands. It
 * then reads back prefs, UI values and the loaded scene name. Shop purchases are checked both in
 * the coin text and in the Coins pref.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	[Fact]
	public void CoinsAreAddedAndDeductedNeverBelowZeroInPlayerPrefs()
	{
		PlayerPrefs.SetInt("Coins", 50);
		// 50 + 300 - 100 = 250. Deducting 500 from 250 gives 0, never a negative amount.
		Currency.UpdateCoins(300, false);
		Currency.UpdateCoins(100, true);
		Assert.Equal(250, Pref("Coins"));
		Currency.UpdateCoins(500, true);
		Assert.Equal(0, Currency.GetCoinAmount());
		PlayerPrefs.SetInt("Coins", 70);
		// GetCoinAmount follows a Coins pref written directly.
		Assert.Equal(70, Currency.GetCoinAmount());
	}

	[Fact]
	public void TheLanguagePopupListsTheKnownLanguagesAndPicksOne()
	{
		Play("load 0");
		UIPopupList popup = C<UIPopupList>("LanguagePopup");
		// Scene 0's popup lists three languages and starts on English. Picking Deutsch sets
		// Localization.language.
		Assert.Equal(new[] { "English", "Deutsch", "Español" }, popup.items);
		Assert.Equal("English", popup.value);
		Play("select LanguagePopup Deutsch");
		Assert.Equal("Deutsch", Localization.language);
	}

	[Fact]
	public void LevelSelectionUnlocksShowsStarsAndCallsTheAds()
	{
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		PlayerPrefs.SetInt("LevelStars2", 2);
		Play("load 1");
		// With UnlockedLevel 3, level 3 can be played but level 4 cannot. LevelStars2 = 2 lights
		// two of level 2's three stars.
		Assert.True(C<Button>("Level3").interactable);
		Assert.False(C<Button>("Level4").interactable);
		Assert.True(On("Level2", "Star1") && On("Level2", "Star2") && !On("Level2", "Star3"));
		Assert.Contains("[ads] interstitial: LevelSelection", Log.ToString());
		Assert.Contains("[ads] banner: LevelSelection", Log.ToString());
		Play("press Level4 LevelSelectBtnPressed 4");
		// Pressing the locked level 4 leaves the selection scene loaded.
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Play("press LevelButtons BackBtnPressed");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(3, "ShipSceneNew")]
	[InlineData(7, "PlaneSceneNew")]
	[InlineData(2, "TruckSelection")]
	public void PickingALevelStoresItAndOpensItsScene(int level, string scene)
	{
		PlayerPrefs.SetInt("UnlockedLevel", 8);
		Play("load 1", "press Level" + level + " LevelSelectBtnPressed " + level);
		// With every level unlocked, each pick stores CurrentLevel and opens that level's own
		// scene.
		Assert.Equal(level, Pref("CurrentLevel"));
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void TheShopSellsAndEquipsATruck()
	{
		PlayerPrefs.SetInt("Coins", 2000);
		Play("load 2");
		Assert.Equal("2000", C<Text>("CoinText").text);
		Assert.True(On("CostumeMain"));
		Play("press Truck2 BuyCostume 2");
		// Truck2 costs 1500 (2000 down to 500). Buying it also equips it through CurrentLifter 2.
		Assert.Equal("500", C<Text>("CoinText").text);
		Assert.False(On("Truck2", "buy"));
		Assert.Equal(1, Pref("Costume2"));
		Assert.Equal(2, Pref("CurrentLifter"));
		Assert.True(On("Truck2", "equip") && !On("Truck1", "equip"));
		Play("press Shop NextBtnPressed");
		Assert.Equal("GamePlaySceneNew", Application.loadedLevelName);
		Play("load 2", "press Shop BackBtnPressed");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void TheShopRefusesShortCoinsAndItemsNotOwned()
	{
		PlayerPrefs.SetInt("Coins", 100);
		PlayerPrefs.SetInt("CurrentLevel", 5);
		Play("load 2");
		// CurrentLevel 5 opens the weapon tab. 100 coins buy nothing, and an unowned weapon can't
		// be selected, so Weapon1 stays equipped.
		Assert.True(On("WeaponMain") && !On("CostumeMain"));
		Play("press Weapon2 BuyWeapon 2", "press Weapon3 SelectWeapon 3");
		Assert.Equal(100, Pref("Coins"));
		Assert.True(On("Weapon2", "buy"));
		Assert.Equal(1, Pref("CurrentLifter"));
		Assert.True(On("Weapon1", "equip") && !On("Weapon3", "equip"));
	}

	[Fact]
	public void ABoughtThirdWeaponHidesItsBuyWhenTheShopOpensAgain()
	{
		PlayerPrefs.SetInt("Coins", 5000);
		PlayerPrefs.SetInt("CurrentLevel", 5);
		Play("load 2", "press Weapon3 BuyWeapon 3", "load 2");
		// 5000 - 2000 shows the third weapon costs 3000. Its buy button stays hidden after the
		// shop reloads.
		Assert.False(On("Weapon3", "buy"));
		Assert.Equal(2000, Pref("Coins"));
	}

	[Fact]
	public void TheMeleeTabEquipsABoughtItem()
	{
		PlayerPrefs.SetInt("Coins", 600);
		Play("load 2", "press Shop MeleesBtnPressed", "press Melee2 BuyMelee 2");
		// Buying a melee item equips it and stores SelectedMelee.
		Assert.Equal(2, Pref("SelectedMelee"));
		Assert.Equal(new[] { "Melee2" }, new[] { "Melee1", "Melee2", "Melee3" }.Where(m => On(m, "equip")));
	}

	[Fact]
	public void TheRewardedVideoAddsTwoHundredCoins()
	{
		Play("load 2", "press Shop ShowVdo");
		// The rewarded video adds 200 to both the coin text and the pref.
		Assert.Equal("200", C<Text>("CoinText").text);
		Assert.Equal(200, Pref("Coins"));
	}
}
