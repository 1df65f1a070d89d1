using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest {
	MenuHelper Menu() {
		Open(1);
		return Find<MenuHelper>();
	}

	[Fact]
	public void RefusedPurchaseCanBeMadeOnceTheMoneyIsThere() {
		MenuHelper menu = Menu();
		menu.onTorqueBuy();
		Assert.True(Active("NotEnoughMoney"));
		Assert.Equal("Level1/10", Shown("TorqueLevel"));
		menu.HandleShowResult(ShowResult.Finished);
		menu.onTorqueBuy();
		Assert.Equal("Level2/10", Shown("TorqueLevel"));
		Assert.Equal(2800f, PlayerPrefs.GetFloat("fullTorqueOverAllWheels"));
		Assert.Equal("1", PlayerPrefs.GetString("Dollar"));
	}

	[Fact]
	public void LoweredLevelRisesAgainWithoutACharge() {
		PlayerPrefs.SetString("Dollar", "2997");
		PlayerPrefs.SetFloat("steerHelper", 0.35f);
		MenuHelper menu = Menu();
		menu.onSlipBuy();
		menu.onSlipBuy();
		menu.onSlipLower();
		menu.onSteerHelperLower();
		// Levels 1, 1, 1, 1, 1, slip 2 and helper 2: 9 of 70.
		Assert.Equal("Upgrade 12%", Shown("Upgrade"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("sliplimit"));
		menu.onSlipBuy();
		Assert.False(Active("NotEnoughMoney"));
		Assert.Equal("0", PlayerPrefs.GetString("Dollar"));
		Assert.Equal("Level3/10", Shown("SlipLevel"));
		Assert.Equal("$ 2997", Shown("SlipCost"));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("sliplimit"));
		Assert.Equal("Upgrade 14%", Shown("Upgrade"));
		Assert.Equal(7f / 40f, PlayerPrefs.GetFloat("SlipControl"));
	}
}
