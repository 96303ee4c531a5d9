/*
 * Data transfer menu: a localized title, closed by backing out.
 */
using UnityEngine.UI;

public class SaveDataMenu : Menu {
	public Text titleText;

	public void backCloseMenu () {
		closeMenu ("MenuHideAnimation");
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("DATA_TRANSFER");
	}
}
