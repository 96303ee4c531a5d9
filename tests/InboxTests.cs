/*
 * Tests the in-game message menu against the in-process server. Messages are posted to receiver
 * 1001 before the game starts, then tick or cross is tapped, and both the player's totals and the
 * server's inbox/list answer are asserted. ToTheMainScreen fixes energy at 3 and coins at 100, so
 * each accepted message shows as an exact change. The timeout test stops the server and restarts
 * it in finally, because every test shares the server that GameTest starts once.
 */
using Xunit;

/// <summary>The inbox against the server stand-in, run in-process; other players post through HttpClient.</summary>
public class InboxTests : GameTest
{
	static void ToTheMainScreen()
	{
		Start(true);
		me.setEnergy(3);
		me.setCoins(100);
		Do("tap playButton");
		Do("wait 3");
	}

	[Fact]
	public void MessagesAreListedThenAcceptedOrDeclinedOnTheServer()
	{
		// The server numbers these 1 and 2, as the later inbox/list answer shows for the coin
		// message.
		Post("inbox/send", "sender_fbid=2002&receiver_fbid=1001&message_type=6&data=500");
		Post("inbox/send", "sender_fbid=2001&receiver_fbid=1001&message_type=4&data=0");
		ToTheMainScreen();
		string screen = Do("tap messageButton");
		Assert.Contains("menus: MessageMenu", screen);
		Assert.Contains("messageText: You got 500 coins!", screen);
		Assert.Contains("messageText:  sent you energy!", screen);
		Assert.Equal(2, me.messageDatas.Count);
		Assert.Contains("newMessageImage: (picture)", screen);

		screen = Do("tap tickButton");	// the last panel: the energy gift
		// Accepting the energy gift takes energy from 3 to 4 and removes that message from the
		// server.
		Assert.Equal(4, me.energy);
		Assert.DoesNotContain("sent you energy", screen);
		Assert.Equal("{\"messages\":[{\"message_id\":1,\"sender_fbid\":\"2002\",\"message_type\":6,\"data\":500}]}", Post("inbox/list", "receiver_fbid=1001"));

		// Declining the coin message leaves coins at 100 and empties the server inbox.
		screen = Do("tap crossButton");
		Assert.Equal(100, me.coins);
		Assert.Contains("messageText: No messages.", screen);
		Assert.Equal("{\"messages\":[]}", Post("inbox/list", "receiver_fbid=1001"));
		Assert.DoesNotContain("newMessageImage", screen);
	}

	[Fact]
	public void TickTakesDiamondsCoinsAPowerUpAndAnswersAnEnergyRequest()
	{
		// Ticks answer panels from the last posted message back: the energy request first, then
		// the prize, the coins and the diamonds.
		Post("inbox/send", "sender_fbid=1&receiver_fbid=1001&message_type=5&data=30");
		Post("inbox/send", "sender_fbid=1&receiver_fbid=1001&message_type=6&data=500");
		Post("inbox/send", "sender_fbid=1&receiver_fbid=1001&message_type=31&data=2");	// 1st prize: Move
		Post("inbox/send", "sender_fbid=2001&receiver_fbid=1001&message_type=3&data=0");
		ToTheMainScreen();
		int diamonds = me.diamond;
		string screen = Do("tap messageButton");
		Assert.Contains("messageText: 1st place prize: 1 Extra Moves!", screen);

		Do("tap tickButton");	// the last panel: the energy request, answered with a gift
		// The four posts took ids 1 to 4, so the reply gift to 2001 is message 5, sent from 1001
		// with type 4.
		Assert.Contains("{\"message_id\":5,\"sender_fbid\":\"1001\",\"message_type\":4,\"data\":0}", Post("inbox/list", "receiver_fbid=2001"));
		Do("tap tickButton");
		Assert.Equal(1, me.getAbility(AbilityConfigId.Move));
		screen = Do("tap tickButton");
		// The starting 100 coins plus the 500 sent give 600.
		Assert.Equal(600, me.coins);
		Assert.Contains("CoinPanel:\n  amountText: 600\n", screen);
		screen = Do("tap tickButton");
		Assert.Equal(diamonds + 30, me.diamond);
		Assert.Contains("messageText: No messages.", screen);
	}

	[Fact]
	public void WithoutAnAnswerTheInboxTimesOutAndTheBlockerGoesDown()
	{
		GameServer.Stop();
		try {
			ToTheMainScreen();
			string screen = Do("tap messageButton");
			Assert.Contains("messageText: Connection timed out. Try again.", screen);
			Assert.False(MenuManager.instance.isHidingAll);
			Assert.True(MenuManager.instance.messageMenu.scrollRect.enabled);

			// once messages were loaded, a timeout shows the error menu instead
			GameServer.Start(ServerPort);
			Assert.Contains("messageText: No messages.", Do("tap refreshButton"));
			GameServer.Stop();
			screen = Do("tap refreshButton");
			Assert.Contains("menus: MessageMenu > ErrorMenu", screen);
			Assert.Contains("Connection timed out", screen.Substring(screen.IndexOf("ErrorMenu:")));
			Assert.False(MenuManager.instance.isHidingAll);
		} finally {
			// The server is restarted even if an assertion fails, so later tests find it running.
			GameServer.Start(ServerPort);
		}
	}
}
