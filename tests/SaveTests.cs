using System;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>The player's data on the server for the Calbevia account: saves, the conflict, the data transfer.</summary>
public class SaveTests : GameTest
{
	// another device of the same account saves its data, based on that revision
	static void OtherDeviceSaves(int revision, int coins)
	{
		PlayerData other = new PlayerData();
		other.setCoins(coins);
		other.setTutorial(1);
		Post("data/save", "access_token=token-cb1001&revision=" + revision + "&data=" + Uri.EscapeDataString(other.toJSON()));
	}

	static JSONNode ServerCopy()
	{
		return JSON.Parse(Post("data/load", "access_token=token-cb1001"));
	}

	[Fact]
	public void ANewerCopyOnTheServerIsOverwrittenOnlyAfterAsking()
	{
		Start(true);
		me.calbeviaAccessToken = "token-cb1001";
		Do("tap playButton");
		Do("wait 3");
		OtherDeviceSaves(0, 777);
		Do("tap playButton");
		string screen = Do("tap Move");	// a power-up bought: a transaction, saved to the server
		Assert.Contains("menus: PlayMenu > ConfirmMenu", screen);
		Assert.Contains("messageText: The server has newer data. Replace it with the data on this device?", screen);
		Do("tap noButton");
		Assert.Equal(777, PlayerData.fromJSON(ServerCopy()["data"]).coins);

		// asked once: a plain save conflicts silently; a transaction asks again
		GameState.instance.saveDataToServer(SaveType.Normal, true);
		Assert.StartsWith("scene: Main | menus: PlayMenu\n", Do("wait 1"));
		Do("tap Move");	// refunded
		Do("tap yesButton");
		Assert.Equal(2, ServerCopy()["revision"].AsInt);
		Assert.Equal(1000, PlayerData.fromJSON(ServerCopy()["data"]).coins);
		Assert.Equal(2, PlayerData.load().serverRevision);
	}

	[Fact]
	public void SavesInARowFromThisDeviceDoNotConflict()
	{
		Start(true);
		me.calbeviaAccessToken = "token-cb1001";
		Do("tap playButton");
		Do("wait 3");
		me.setCoins(6000);
		Do("tap gachaButton");
		Do("tap coinSpinButton");
		Assert.DoesNotContain("ConfirmMenu", Do("tap acceptButton"));	// the gacha and the main screen each save
		Assert.Equal(me.serverRevision, ServerCopy()["revision"].AsInt);
	}

	[Fact]
	public void DataTransferSignsInToCalbeviaThenLoadsTheServersCopyAfterAConfirm()
	{
		Start(true);
		Do("tap dataTransferButton");
		Assert.Contains("calbevia: open", Engine.Printed);
		Assert.True(MenuManager.instance.isHidingAll);
		Do("calbevia login");
		Do("calbevia close");
		Assert.Equal("token-cb1001", me.calbeviaAccessToken);
		Assert.False(MenuManager.instance.isHidingAll);

		Assert.Contains("messageText: No game data was found for this Calbevia account.", Do("tap dataTransferButton"));
		Do("tap closeButton");
		OtherDeviceSaves(0, 4321);
		string screen = Do("tap dataTransferButton");
		Assert.Contains("messageText: Replace the data on this device with the data from the server?", screen);
		Assert.False(MenuManager.instance.isHidingAll);
		Do("tap yesButton");
		Assert.Equal(4321, PlayerData.load().coins);
		Assert.Equal(1, me.serverRevision);
		Do("tap playButton");
		Assert.Contains("CoinPanel:\n  amountText: 4,321\n", Do("wait 3"));
	}
}
