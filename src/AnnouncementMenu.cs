using UnityEngine.UI;

/// <summary>
/// An announcement from the server: its own title and message, and a picture when it has one.
/// </summary>
public class AnnouncementMenu : Menu {
	public Text titleText;
	public Text messageText;
	public RawImage image;
	public Text closeButtonText;

	public void showMenu (AnnouncementConfig config) {
		titleText.text = config.title;
		messageText.text = config.message;
		bool hasImage = !string.IsNullOrEmpty (config.imageUrl);
		image.gameObject.SetActive (hasImage);
		if (hasImage) {
			GameState.instance.getTexture (image, config.imageUrl, false);
		}
		showMenu ();
	}

	public void onCloseButtonClick () {
		closeMenu ("MenuHideAnimation");
	}

	public void backCloseMenu () {
		onCloseButtonClick ();
	}

	public override void updateLocale () {
		closeButtonText.text = Language.Get ("CLOSE");
	}
}
