/*
 * Shows one inbox message and resolves it when the player taps tick or cross. Both buttons go
 * through deleteMessage, which blocks the UI, checks connectivity and asks the server to delete
 * the message. The isDoAction field carries which button was tapped across that asynchronous call.
 * Only when the delete response has no error does deleteMessageCB apply a tick's reward or reply
 * to an energy request, and then remove the panel from the message menu. Every way the request can
 * end hides the blocker again.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class MessagePanel : MonoBehaviour
{
	/// <summary>
	/// Server-side id sent to inbox/delete, and used by the message menu to remove this panel.
	/// </summary>
	public int messageId;
	private MessageData messageData;
	/// <summary>
	/// Set by deleteMessage and read in deleteMessageCB: true for tick, false for cross.
	/// </summary>
	private bool isDoAction;
	
	public RawImage messageImage;
	public Text messageText;
	public Button tickButton;
	public Button crossButton;
	
	/// <summary>
	/// Rebinds the panel to a message, turns both buttons back on and rebuilds the text and image;
	/// every handler below reads messageData, so it must not be null.
	/// </summary>
	public void init(int messageId, MessageData messageData)
	{
		this.messageId = messageId;
		this.messageData = messageData;
		
		tickButton.interactable = true;
		crossButton.interactable = true;
		
		updateMessageText();
	}
	
	public void onTickButtonClick()
	{
		deleteMessage(true);
	}
	
	private void acceptEnergy()
	{
		// An energy message always grants exactly one unit, whatever messageData.data holds.
		GameState.instance.me.setEnergy(GameState.instance.me.energy + 1);
		GameState.instance.saveDataToServer(SaveType.Normal, true);
	}
	
	private void acceptDiamonds()
	{
		// Here data is a diamond amount, e.g. a balance of 120 plus data 50 saves 170.
		GameState.instance.me.setDiamond(GameState.instance.me.diamond + messageData.data);
		// The flag is cleared just before a Transaction save, the same pairing PlayMenu uses for
		// every diamond change.
		GameState.instance.askedToOverwriteData = false;
		GameState.instance.saveDataToServer(SaveType.Transaction, true);
	}
	
	private void acceptCoins()
	{
		GameState.instance.me.setCoins(GameState.instance.me.coins + messageData.data);
		GameState.instance.saveDataToServer(SaveType.Normal, true);
	}
	
	private void acceptAbility()
	{
		// For ability messages data is an AbilityConfigId stored as an int, and the reward is one
		// more copy of that ability, not data copies.
		AbilityConfigId abilityConfigId = (AbilityConfigId) messageData.data;
		GameState.instance.me.setAbility(abilityConfigId, GameState.instance.me.getAbility(abilityConfigId) + 1);
		GameState.instance.saveDataToServer(SaveType.Normal, true);
	}
	
	private void sendEnergyMessage()
	{
		// Answers an ENERGY_REQUEST by sending an ENERGY_ACCEPT message with data 0 from this
		// player to the requesting friend; the local player's energy is unchanged.
		WWWForm form = new WWWForm();
		form.AddField("sender_fbid", GameState.instance.me.portalId);
		form.AddField("receiver_fbid", messageData.friendId);
		form.AddField("message_type", (int)MessageDataType.ENERGY_ACCEPT);
		form.AddField("data", 0);
		NetworkManager.callServerPost("inbox/send", form, sendAgreeToHelpMessageCB, null);
	}
	
	public void sendAgreeToHelpMessageCB(string res)
	{
		// A successful reply needs no action; only a server error is reported.
		string error = NetworkManager.checkError(JSON.Parse(res));
		if (error != null)
		{
			MenuManager.instance.errorMenu.showMenu(ErrorMsgType.ServerError, error);
		}
	}
	
	public void onCrossButtonClick()
	{
		deleteMessage(false);
	}
	
	private string getAmountPrizeText(string placeKey, string rewardKey)
	{
		// Fills the shared RANKING_NTH_PRIZE template with the localized place, the formatted
		// amount from data and the localized reward name.
		return string.Format(Language.Get("RANKING_NTH_PRIZE"), Language.Get(placeKey), GameUtil.formatInteger(messageData.data), Language.Get(rewardKey));
	}
	
	private string getAbilityPrizeText(string placeKey)
	{
		// Same template, but the amount is fixed at 1 and the reward is the name of the ability
		// whose id is in data.
		return string.Format(Language.Get("RANKING_NTH_PRIZE"), Language.Get(placeKey), 1, AbilityCollection.abilityConfigs[(AbilityConfigId) messageData.data].name);
	}
	
	public void updateMessageText()
	{
		// Stays empty when the sender is neither "1" nor an installed friend, so the message text
		// then has no name in it.
		string senderName = string.Empty;
		// A friendId of "1" gets a fixed localized sender name and a bundled icon, and its cross
		// button is hidden, so only tick can close the message.
		if (messageData.friendId.Equals("1"))
		{
			senderName = Language.Get("CALBEVIA");
			GameState.instance.getTexture(messageImage, "Materials/Icons/syderex_rewards", true);
			crossButton.gameObject.SetActive(false);
		}
		else if (GameState.instance.installedFriends.ContainsKey(messageData.friendId))
		{
			// Installed friends supply both the displayed name and the picture URL.
			senderName = GameState.instance.installedFriends[messageData.friendId].name;
			GameState.instance.getTexture(messageImage, GameState.instance.installedFriends[messageData.friendId].pictureURL, false);
		}
		
		// A type with no case here leaves messageText as it was before, which matters when init
		// reuses a panel.
		switch (messageData.messageDataType)
		{
		case MessageDataType.ENERGY_ACCEPT:
			messageText.text = string.Format(Language.Get("ACCEPT_RECEIVE_ENERGY_MSG"), senderName);
			break;
		case MessageDataType.ENERGY_REQUEST:
			messageText.text = string.Format(Language.Get("ACCEPT_SEND_ENERGY_MSG"), senderName);
			break;
		case MessageDataType.GIVE_DIAMONDS:
			messageText.text = string.Format(Language.Get("ACCEPT_RECEIVE_CALBEVIA_MSG"), GameUtil.formatInteger(messageData.data), Language.Get("DIAMONDS"));
			break;
		case MessageDataType.GIVE_COINS:
			messageText.text = string.Format(Language.Get("ACCEPT_RECEIVE_CALBEVIA_MSG"), GameUtil.formatInteger(messageData.data), Language.Get("COINS"));
			break;
		case MessageDataType.RANKING_FIRST_PRIZE_DIAMOND:
			messageText.text = getAmountPrizeText("FIRST_PLACE", "DIAMONDS");
			break;
		case MessageDataType.RANKING_SECOND_PRIZE_DIAMOND:
			messageText.text = getAmountPrizeText("SECOND_PLACE", "DIAMONDS");
			break;
		case MessageDataType.RANKING_THIRD_PRIZE_DIAMOND:
			messageText.text = getAmountPrizeText("THIRD_PLACE", "DIAMONDS");
			break;
		case MessageDataType.RANKING_FIRST_PRIZE_COIN:
			messageText.text = getAmountPrizeText("FIRST_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_SECOND_PRIZE_COIN:
			messageText.text = getAmountPrizeText("SECOND_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_THIRD_PRIZE_COIN:
			messageText.text = getAmountPrizeText("THIRD_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_FOURTH_PRIZE_COIN:
			messageText.text = getAmountPrizeText("FOURTH_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_FIFTH_PRIZE_COIN:
			messageText.text = getAmountPrizeText("FIFTH_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_SIXTH_PRIZE_COIN:
			messageText.text = getAmountPrizeText("SIXTH_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_SEVENTH_PRIZE_COIN:
			messageText.text = getAmountPrizeText("SEVENTH_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_EIGHTH_PRIZE_COIN:
			messageText.text = getAmountPrizeText("EIGHTH_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_NINTH_PRIZE_COIN:
			messageText.text = getAmountPrizeText("NINTH_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_TENTH_PRIZE_COIN:
			messageText.text = getAmountPrizeText("TENTH_PLACE", "COINS");
			break;
		case MessageDataType.RANKING_FIRST_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("FIRST_PLACE");
			break;
		case MessageDataType.RANKING_SECOND_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("SECOND_PLACE");
			break;
		case MessageDataType.RANKING_THIRD_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("THIRD_PLACE");
			break;
		case MessageDataType.RANKING_FOURTH_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("FOURTH_PLACE");
			break;
		case MessageDataType.RANKING_FIFTH_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("FIFTH_PLACE");
			break;
		case MessageDataType.RANKING_SIXTH_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("SIXTH_PLACE");
			break;
		case MessageDataType.RANKING_SEVENTH_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("SEVENTH_PLACE");
			break;
		case MessageDataType.RANKING_EIGHTH_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("EIGHTH_PLACE");
			break;
		case MessageDataType.RANKING_NINTH_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("NINTH_PLACE");
			break;
		case MessageDataType.RANKING_TENTH_PRIZE_ABILITY:
			messageText.text = getAbilityPrizeText("TENTH_PLACE");
			break;
		}
	}
	
	private void deleteMessage(bool isDoAction)
	{
		// Kept in a field because the choice is needed only after the asynchronous delete returns.
		this.isDoAction = isDoAction;
		// The blocker goes up before the connectivity check; the no-internet handler, the response
		// callback and the error handler each take it down.
		MenuManager.instance.blockerHideAll(true, true);
		GameState.instance.checkInternetConnection(doDeleteMessage, null, null, onDeleteMessageNoInternet);
	}
	
	private void doDeleteMessage()
	{
		WWWForm form = new WWWForm();
		form.AddField("message_id", messageId);
		// The receiver id marks the current player as the owner of the message being deleted.
		form.AddField("receiver_fbid", GameState.instance.me.portalId);
		NetworkManager.callServerPost("inbox/delete", form, deleteMessageCB, onDeleteMessageError);
	}
	
	private void onDeleteMessageNoInternet()
	{
		MenuManager.instance.blockerHideAll(false, true);
		GameState.instance.onNoInternet();
	}
	
	private void deleteMessageCB(string res)
	{
		// Scrolling of the message list comes back on any server reply, before the error is
		// checked.
		MenuManager.instance.messageMenu.scrollRect.enabled = true;
		
		string error = NetworkManager.checkError(JSON.Parse(res));
		
		MenuManager.instance.blockerHideAll(false, true);
		
		// The reward is applied only after the server confirms the delete, so a failed delete
		// leaves both the message and the balances untouched.
		if (error == null)
		{
			// Cross skips the switch and only removes the panel.
			if (isDoAction)
			{
				// Diamond types go to acceptDiamonds, coin types to acceptCoins and ability types
				// to acceptAbility; a type with no case is deleted with no reward.
				switch (messageData.messageDataType)
				{
				case MessageDataType.ENERGY_ACCEPT:
					acceptEnergy();
					break;
				case MessageDataType.ENERGY_REQUEST:
					sendEnergyMessage();
					break;
				case MessageDataType.GIVE_DIAMONDS:
				case MessageDataType.RANKING_FIRST_PRIZE_DIAMOND:
				case MessageDataType.RANKING_SECOND_PRIZE_DIAMOND:
				case MessageDataType.RANKING_THIRD_PRIZE_DIAMOND:
					acceptDiamonds();
					break;
				case MessageDataType.GIVE_COINS:
				case MessageDataType.RANKING_FIRST_PRIZE_COIN:
				case MessageDataType.RANKING_SECOND_PRIZE_COIN:
				case MessageDataType.RANKING_THIRD_PRIZE_COIN:
				case MessageDataType.RANKING_FOURTH_PRIZE_COIN:
				case MessageDataType.RANKING_FIFTH_PRIZE_COIN:
				case MessageDataType.RANKING_SIXTH_PRIZE_COIN:
				case MessageDataType.RANKING_SEVENTH_PRIZE_COIN:
				case MessageDataType.RANKING_EIGHTH_PRIZE_COIN:
				case MessageDataType.RANKING_NINTH_PRIZE_COIN:
				case MessageDataType.RANKING_TENTH_PRIZE_COIN:
					acceptCoins();
					break;
				case MessageDataType.RANKING_FIRST_PRIZE_ABILITY:
				case MessageDataType.RANKING_SECOND_PRIZE_ABILITY:
				case MessageDataType.RANKING_THIRD_PRIZE_ABILITY:
				case MessageDataType.RANKING_FOURTH_PRIZE_ABILITY:
				case MessageDataType.RANKING_FIFTH_PRIZE_ABILITY:
				case MessageDataType.RANKING_SIXTH_PRIZE_ABILITY:
				case MessageDataType.RANKING_SEVENTH_PRIZE_ABILITY:
				case MessageDataType.RANKING_EIGHTH_PRIZE_ABILITY:
				case MessageDataType.RANKING_NINTH_PRIZE_ABILITY:
				case MessageDataType.RANKING_TENTH_PRIZE_ABILITY:
					acceptAbility();
					break;
				}
			}
			// Removes the panel from the menu once the server-side delete succeeded, whether or
			// not a reward was applied.
			MenuManager.instance.messageMenu.deleteMessage(messageId);
		}
		else
		{
			MenuManager.instance.errorMenu.showMenu(ErrorMsgType.ServerError, error);
		}
	}
	
	private void onDeleteMessageError()
	{
		MenuManager.instance.blockerHideAll(false, true);
		MenuManager.instance.errorMenu.showMenu(ErrorMsgType.ConnectionTimeout, string.Empty);
	}
}
