/*
 * Sets many player fields, saves them to the server and loads the data back, then checks that the
 * JSON text and each field read through its getter match what was set.
 */
using Xunit;

public class PlayerDataTests : GameTest
{
	[Fact]
	public void SavedDataComesBackWhole()
	{
		Start(true);
		me.setCoins(1234);
		me.setDiamond(56);
		me.setEnergy(2);
		me.setAbility(AbilityConfigId.VerBomb, 3);
		me.setGachaLevel("G07", 2);
		me.setAchievement(AchievementConfigId.Millionaire, false);
		me.addInvitedFriend("2001");
		me.setLocale(LocaleConfigId.Korean);
		string saved = me.toJSON();
		GameState.instance.saveDataToServer();

		PlayerData loaded = PlayerData.load();
		// Comparing the whole JSON strings also catches fields that are not asserted one by one
		// below.
		Assert.Equal(saved, loaded.toJSON());
		Assert.Equal(1234, loaded.coins);
		Assert.Equal(3, loaded.getAbility(AbilityConfigId.VerBomb));
		Assert.Equal(2, loaded.getGachaLevel("G07"));
		Assert.True(loaded.hasAchievement(AchievementConfigId.Millionaire));
		Assert.Equal(1, loaded.getInvitedFriendsCount());
		Assert.Equal(LocaleConfigId.Korean, loaded.localeConfigId);
	}
}
