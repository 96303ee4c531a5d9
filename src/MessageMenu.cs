/*
 * Lists inbox messages as panels built from a message dictionary. Refresh turns off scrolling and
 * blocks input, then asks GameState to retrieve messages after a connection check, with
 * onRetrieveMessageError as the failure path. initWithData rebuilds every panel from a dictionary.
 * deleteMessage removes one panel and its entry in the player's messageDatas. Both call
 * onMessageCountUpdateFunc.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageMenu : Menu {
	public delegate void OnMessageCountUpdate ();
	public OnMessageCountUpdate onMessageCountUpdateFunc;

	public Text titleText;
	public Text messageText;

	public ScrollRect scrollRect;
	public GameObject panelContainer;
	public GameObject messagePanelPrefab;

	/// <summary>
	/// Null until the first initWithData; onRetrieveMessageError uses that to tell whether anything
	/// was ever loaded.
	/// </summary>
	private List<MessagePanel> messagePanelList;

	public override void init () {
		base.init ();
		messageText.gameObject.SetActive (false);
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void onRefreshButtonClick () {
		scrollRect.enabled = false;
		messageText.gameObject.SetActive (false);
		MenuManager.instance.blockerHideAll (true);
		GameState.instance.checkInternetConnection (GameState.instance.retrieveMessages, null, null, onRetrieveMessageError);
	}

	public void onRetrieveMessageError ()
	{
		// Once panels exist, a failed refresh shows the error popup and keeps the old list. Before
		// any load, the timeout text fills the empty inbox instead.
		if (messagePanelList != null) {
			MenuManager.instance.errorMenu.showMenu (ErrorMsgType.ConnectionTimeout, "");
		} else {
			messageText.text = Language.Get ("CONNECTION_TIMEOUT_MSG");
			messageText.gameObject.SetActive (true);
		}
		// Re-enables scrolling and removes the blockers set by onRefreshButtonClick, on failure as
		// well.
		scrollRect.enabled = true;
		MenuManager.instance.blockerHideAll (false);
	}

	public void initWithData (Dictionary<int, MessageData> messageDatas) {
		scrollRect.enabled = true;
		if (messagePanelList == null) {
			messagePanelList = new List<MessagePanel> ();
		}
		// Destroys every old panel before clearing, so repeated calls leave no duplicates.
		for (int i = 0; i < messagePanelList.Count; i++) {
			Destroy (messagePanelList [i].gameObject);
		}
		messagePanelList.Clear ();
		MenuManager.instance.blockerHideAll (false);
		foreach (KeyValuePair<int, MessageData> pair in messageDatas) {
			GameObject panelObject = Instantiate (messagePanelPrefab);
			// SetParent keeps the world position by default, which alters the local scale, so the
			// scale is reset to 1 afterwards.
			panelObject.transform.SetParent (panelContainer.transform);
			panelObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			MessagePanel panel = panelObject.GetComponent<MessagePanel> ();
			panel.init (pair.Key, pair.Value);
			messagePanelList.Add (panel);
		}
		// An empty dictionary shows the NO_MESSAGE text with a trailing period.
		if (messageDatas.Count > 0) {
			messageText.gameObject.SetActive (false);
		} else {
			messageText.text = Language.Get ("NO_MESSAGE") + ".";
			messageText.gameObject.SetActive (true);
		}
		if (onMessageCountUpdateFunc != null) {
			onMessageCountUpdateFunc ();
		}
	}

	public void deleteMessage (int messageId) {
		// -1 means no panel matched. The entry is still removed from messageDatas in that case.
		int index = -1;
		for (int i = 0; i < messagePanelList.Count; i++) {
			if (messagePanelList [i].messageId == messageId) {
				index = i;
				break;
			}
		}
		if (index != -1) {
			Destroy (messagePanelList [index].gameObject);
			messagePanelList.RemoveAt (index);
		}
		GameState.instance.me.messageDatas.Remove (messageId);
		if (messagePanelList.Count == 0) {
			messageText.text = Language.Get ("NO_MESSAGE") + ".";
			messageText.gameObject.SetActive (true);
		}
		if (onMessageCountUpdateFunc != null) {
			onMessageCountUpdateFunc ();
		}
	}

	public override void updateLocale () {
		titleText.text = Language.Get("INBOX");

		// Null messageDatas means not yet loaded. Otherwise only an empty inbox rewrites
		// messageText, so a shown timeout text stays.
		if (GameState.instance.me.messageDatas == null) {
			messageText.text = Language.Get ("LOADING") + "...";
		} else if (GameState.instance.me.messageDatas.Count == 0) {
			messageText.text = Language.Get ("NO_MESSAGE") + ".";
		}
		if (messagePanelList != null) {
			for (int i = 0; i < messagePanelList.Count; i++) {
				// Each panel rebuilds its own text for the new locale.
				messagePanelList [i].updateMessageText ();
			}
		}
	}
}
