/*
 * A ranking menu with a localized title, closed with the hide animation.
 */
using UnityEngine.UI;

public class RankingWinMenu : Menu {
	public Text titleText;

	public void backCloseMenu () {
		closeMenu ("MenuHideAnimation");
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("SUSHI_RANKING");
	}
}
