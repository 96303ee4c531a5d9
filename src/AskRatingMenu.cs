/*
 * Asks for a store rating. Rating grants 200 diamonds, full energy and the asked flag, saves,
 * opens the store page and shows a thanks message, while declining or backing out only sets the
 * asked flag and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskRatingMenu : Menu
{
    public Text titleText;
    public Text descriptionText;
    public Text rateButtonText;
    public Text laterButtonText;
    public Text noThanksButtonText;

    /// <summary>
    /// The asked flag and reward are applied, and askedToOverwriteData cleared, before
    /// saveDataToServer(SaveType.Transaction, true), so the save already includes them.
    /// </summary>
    public void onRateButtonClick()
    {
        GameState.instance.me.setIsAskRating(1);
        GameState.instance.me.setDiamond(GameState.instance.me.diamond + 200);
        GameState.instance.me.setEnergy(GameState.instance.me.energyCapacity);

        closeMenu("MenuHideAnimation");

        GameState.instance.askedToOverwriteData = false;
        GameState.instance.saveDataToServer(SaveType.Transaction, true); //Only 1 time

        Application.OpenURL("market://details?id=com.example.game");
        GameState.instance.me.setShowRewardMsgForRating(2);
        MenuManager.instance.thanksMenu.showMenu(ThanksEnum.GiveRatingDiamonds, 200);
    }

    public void onNoThanksButtonClick()
    {
        GameState.instance.me.setIsAskRating(1);
        closeMenu("MenuHideAnimation");
        GameState.instance.saveDataToServer(SaveType.Normal, true); //Only 1 time
    }

    /// <summary>
    /// Back closes the same way as No Thanks, with no reward.
    /// </summary>
    public void backCloseMenu()
    {
        onNoThanksButtonClick();
    }

    public override void updateLocale()
    {
        titleText.text = Language.Get("ENJOYING_APP");
        descriptionText.text = string.Format(Language.Get("IF_ENJOY_PLEASE_RATE_RECEIVE_DIAMOND"), "\n\n");
        rateButtonText.text = Language.Get("RATE_NOW");
        laterButtonText.text = Language.Get("LATER");
        noThanksButtonText.text = Language.Get("NO_THANKS");
    }
}
