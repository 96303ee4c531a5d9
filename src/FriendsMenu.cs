/*
 * Lists the friends in GameState.installedFriends and marks the ones already invited. One tap
 * invites all the others in a single Facebook request. The callback records each returned id on
 * the player, saves, redraws the list and fires an optional delegate set by the opener.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The Facebook friends who play, and invites to those not invited yet.
/// </summary>
public class FriendsMenu : Menu {
	public delegate void OnInvitedFriendCB ();
	public OnInvitedFriendCB onInvitedFriendCBFunc;

	public Text titleText;
	public Text friendsListText;
	public Text inviteButtonText;
	public Text closeButtonText;

	public override void showMenu () {
		updateFriendsList ();
		base.showMenu ();
	}

	private void updateFriendsList () {
		List<string> lines = new List<string> ();
		foreach (FBFriend friend in GameState.instance.installedFriends.Values) {
			if (GameState.instance.me.hasInvitedFriend (friend.id)) {
				lines.Add (friend.name + " - " + Language.Get ("INVITED"));
			} else {
				lines.Add (friend.name);
			}
		}
		// An empty friends table shows the localized no-friends text instead of a blank list.
		friendsListText.text = lines.Count > 0 ? string.Join ("\n", lines) : Language.Get ("NO_FRIENDS");
	}

	public void onInviteButtonClick () {
		List<string> ids = new List<string> ();
		// Gathers only ids not yet invited, so repeated taps do not invite anyone twice; when none
		// remain, no request is sent.
		foreach (string id in GameState.instance.installedFriends.Keys) {
			if (!GameState.instance.me.hasInvitedFriend (id)) {
				ids.Add (id);
			}
		}
		if (ids.Count > 0) {
			FB.AppRequest (Language.Get ("INVITE_MESSAGE"), ids, onInvited);
		}
	}

	/// <summary>
	/// Marks as invited only the ids that the request callback passes back.
	/// </summary>
	private void onInvited (List<string> invitedIds) {
		foreach (string id in invitedIds) {
			GameState.instance.me.addInvitedFriend (id);
		}
		GameState.instance.saveDataToServer ();
		updateFriendsList ();
		if (onInvitedFriendCBFunc != null) {
			onInvitedFriendCBFunc ();
		}
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("FRIENDS");
		inviteButtonText.text = Language.Get ("INVITE");
		closeButtonText.text = Language.Get ("CLOSE");
	}
}
