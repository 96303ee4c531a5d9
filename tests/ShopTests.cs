/*
 * Checks spending in the shops. Power-ups are bought in the play menu with diamonds and refunded
 * by a second tap, energy and coins are bought with diamonds after a confirm, store packs only pay
 * out once Store.Paid is set, and energy comes back over time. Values are checked both in the
 * screen text and in PlayerData.load, the saved copy.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	static void ToMainScreen()
	{
		Do("tap playButton");
		Do("wait 3");
	}

	[Fact]
	public void PlayMenuBuysPowerUpsRefundsThemAndPlaysWithEnergy()
	{
		Start(true);
		ToMainScreen();
		Do("tap playButton");
		string screen = Do("tap Move");
		// Buying Move takes 20 of the 50 starting diamonds, leaving 30.
		Assert.Contains("DiamondPanel:\n  amountText: 30\n", screen);
		Assert.Contains("[Move]\n    inventoryBg: (picture)\n      inventoryCountText: 1\n    PowerTick: (picture PowerTick)\n", screen);

		screen = Do("tap Move");
		// A second tap refunds it: back to 50 diamonds and a Move count of 0.
		Assert.Contains("DiamondPanel:\n  amountText: 50\n", screen);
		Assert.Contains("[Move]\n  [BonusCoin]", screen);
		Assert.Equal(0, me.getAbility(AbilityConfigId.Move));

		Do("tap Move");
		// With 30 diamonds left after buying Move again, ColorBomb opens BuyDiamondMenu instead of
		// buying.
		Assert.Contains("menus: PlayMenu > BuyDiamondMenu\n", Do("tap ColorBomb"));
		Do("tap closeButton");
		// Closing the play menu refunds the unused Move.
		Assert.Contains("amountText: 50\n", Do("tap closeButton"));
		Assert.Equal(0, me.getAbility(AbilityConfigId.Move));

		Do("tap playButton");
		Do("tap BonusCoin");
		Assert.Contains("LoadingMenu", Do("tap playButton"));
		Assert.StartsWith("scene: Game", Do("wait 3"));
		PlayerData saved = PlayerData.load();
		// Starting the game used one of 5 energy, and BonusCoin's 30 diamonds leave 50 - 30 = 20;
		// the game used up BonusCoin, so its saved count is 0.
		Assert.Equal(4, saved.energy);
		Assert.Equal(20, saved.diamond);
		Assert.Equal(0, saved.getAbility(AbilityConfigId.BonusCoin));
	}

	[Fact]
	public void EnergyAndCoinsAreBoughtWithDiamondsAfterAConfirm()
	{
		Start(true);
		me.setEnergy(0);
		me.setDiamond(60);
		ToMainScreen();
		Do("tap playButton");
		Assert.Contains("menus: PlayMenu > BuyEnergyMenu\n", Do("tap playButton"));
		// 60 diamonds cover the 10-diamond energy purchase, leaving 50.
		Assert.Contains("messageText: Spend 10 diamonds for 5 energy?", Do("tap buyButton"));
		string screen = Do("tap yesButton");
		Assert.Contains("DiamondPanel:\n  amountText: 50\nEnergyPanel:\n  amountText: 5/5\n", screen);
		Assert.Equal(5, PlayerData.load().energy);

		Do("key Escape");
		Do("key Escape");
		Do("tap gachaButton");
		Do("tap coinSpinButton");
		// coin125Button needs more than the 50 diamonds left, so BuyDiamondMenu opens over the
		// coin menu.
		Assert.Contains("menus: GachaMenu > BuyCoinMenu > BuyDiamondMenu\n", Do("tap coin125Button"));
		Do("tap closeButton");
		Assert.Contains("messageText: Spend 50 diamonds for 5,000 coins?", Do("tap coin50Button"));
		screen = Do("tap yesButton");
		// 1000 + 5000 = 6000 coins, and 50 - 50 = 0 diamonds.
		Assert.Contains("CoinPanel:\n  amountText: 6,000\nDiamondPanel:\n  amountText: 0\n", screen);
		Assert.Equal(6000, PlayerData.load().coins);
	}

	[Fact]
	public void TheStoreAnswersUnpaidAndAPaidPackAddsDiamondsOrRemovesAds()
	{
		Start(true);
		ToMainScreen();
		Do("tap buyDiamondButton");
		Do("tap diamond550Button");
		Do("tap removeAdsButton");
		Assert.Contains("store: purchase diamond_550 unpaid", Engine.Printed);
		Assert.Equal(50, me.diamond);
		Assert.False(me.hasRemovedAds);

		// From here on, the store reports purchases as paid.
		Store.Paid = true;
		string screen = Do("tap diamond550Button");
		Assert.Contains("menus: BuyDiamondMenu > ThanksMenu\n", screen);
		Assert.Contains("DiamondPanel:\n  amountText: 600\n", screen);
		Assert.Contains("messageText: You received 550 diamonds.", screen);
		Do("tap okButton");
		screen = Do("tap removeAdsButton");
		Assert.Contains("[removeAdsButton] (off)", screen);
		Assert.Contains("banner ad destroyed", Engine.Printed);
		Assert.True(PlayerData.load().hasRemovedAds);
	}

	[Fact]
	public void EnergyComesBackEachPeriodUpToCapacity()
	{
		Start(true);
		me.setEnergy(3);
		ToMainScreen();
		// With 3 of 5 energy, the regen countdown shows 04 or 05 minutes.
		Assert.Matches("EnergyPanel:\n  amountText: 3/5\n  timeText: 0[45]:\\d\\d\n", Do("screen"));

		// Moving the next regen time one second into the past makes the next wait add one energy
		// and restart the countdown from just under five minutes.
		me.nextEnergyRegenTimestamp = GameUtil.currentTimestamp() - 1;
		Assert.Matches("amountText: 4/5\n  timeText: 04:5\\d\n", Do("wait 1"));

		// Three periods overdue would add three, but energy stops at the capacity of 5 and the
		// timer reads Full.
		me.nextEnergyRegenTimestamp = GameUtil.currentTimestamp() - 3 * GameState.ENERGY_REGEN;
		Assert.Contains("amountText: 5/5\n  timeText: Full\n", Do("wait 1"));
		Assert.Equal(5, me.energy);
	}
}
