using UnityEngine.UI;

public class VideoRewardMenu : Menu {
	public delegate void ClaimVideoAdGetGacha ();
	public ClaimVideoAdGetGacha claimVideoAdGetGachaFunc;

	public Text titleText;
	public Text messageText;
	public Text claimButtonText;

	// GachaReward is the only reward a video gives.
	public void showMenu (VideoRewardType type) {
		showMenu ();
	}

	/// <summary>
	/// The video was watched, so backing out claims the reward too.
	/// </summary>
	public void onClaimButtonClick () {
		closeMenu ("MenuHideAnimation");
		if (claimVideoAdGetGachaFunc != null) {
			claimVideoAdGetGachaFunc ();
		}
	}

	public void backCloseMenu () {
		onClaimButtonClick ();
	}

	public override void updateLocale () {
		titleText.text = Language.Get ("REWARD");
		messageText.text = Language.Get ("VIDEO_REWARD_GACHA_MSG");
		claimButtonText.text = Language.Get ("CLAIM");
	}
}
