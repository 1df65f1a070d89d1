/*
 * Drives the bike selection scene (5) through BikeSelectionMenu: browsing, buying a locked bike,
 * saving the chosen bike, returning to the main menu and ad rewards, all read back through
 * PlayerPrefs and named objects.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : GameTest {
	BikeSelectionMenu Shop() {
		Open(5);
		return Find<BikeSelectionMenu>();
	}

	[Fact]
	public void SavedBikeShowsAndBrowsingWraps() {
		// Bike 2 shows with its price and buy button; next wraps to bike 1, which needs no
		// purchase.
		PlayerPrefs.SetInt("SelectedBike", 2);
		BikeSelectionMenu shop = Shop();
		Assert.False(Active("RedBike"));
		Assert.True(Active("BlackBikePrice"));
		Assert.True(Active("BuyButton"));
		shop.nextBike();
		Assert.Equal(1, shop.currentSelected);
		Assert.True(Active("RedBike"));
		Assert.False(Active("BlackBike"));
		Assert.False(Active("BuyButton"));
	}

	[Fact]
	public void BuyingABikeChargesAndUnlocksIt() {
		PlayerPrefs.SetString("Dollar", "4500");
		BikeSelectionMenu shop = Shop();
		shop.nextBike();
		shop.buyBike();
		Assert.True(Active("BuyScreen"));
		// With 4500 the purchase is refused and nothing is taken. A finished ad adds 1000, and the
		// bike then costs 5000 and leaves 500.
		shop.buyBikeNow();
		Assert.True(Active("LessMoney"));
		Assert.Equal("4500", PlayerPrefs.GetString("Dollar"));
		shop.HandleShowResult(ShowResult.Finished);
		shop.buyBikeNow();
		Assert.Equal("500", Shown("Dollars"));
		Assert.Equal(1, PlayerPrefs.GetInt("5000"));
		Assert.False(Active("BuyScreen") || Active("BlackBikePrice") || Active("BuyButton"));
		// Ownership is saved, so a reopened shop shows no price or buy button for the bike.
		Shop().nextBike();
		Assert.False(Active("BuyButton") || Active("BlackBikePrice"));
	}

	[Fact]
	public void SelectedBikeIsSavedAndTheMenuReturns() {
		BikeSelectionMenu shop = Shop();
		shop.nextBike();
		shop.selectThisBike(2);
		Engine.Run(5.2f);
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedBike"));
		shop.nextBike();
		shop.selectThisBike(1);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedBike"));
		Assert.False(Active("RedBike"));
		// The menu returns between 4.9 s and 5.1 s after the choice is made.
		Engine.Run(4.9f);
		Assert.Equal("BikeSelection", SceneManager.GetActiveScene().name);
		Engine.Run(0.2f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void FinishedAdAddsMoneyAndScreensClose() {
		BikeSelectionMenu shop = Shop();
		Advertisement.SetReady(true, ShowResult.Finished);
		shop.onWatchVideo();
		Assert.Equal("1000", Shown("Dollars"));
		Assert.Equal("1000", PlayerPrefs.GetString("Dollar"));
		shop.closeScreen(Named("Earned1000"));
		Assert.False(Active("Earned1000"));
	}
}
