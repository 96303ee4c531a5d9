/*
 * Asks whether the player enjoys the game. Yes rewards them and opens the store page, No hands
 * over to the feedback menu, and backing out only records that they were asked.
 */
using UnityEngine;
using UnityEngine.UI;


public class AskEnjoyingMenu : Menu
{
    public Text titleText;
    public Text descriptionText;
    public Text yesButtonText;
    public Text noButtonText;

    /// <summary>
    /// The reward is applied before saving so the save carries it: 200 diamonds (50 becomes 250),
    /// energy refilled to capacity, and the asked flag set to 1.
    /// </summary>
    public void onYesButtonClick()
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

    /// <summary>
    /// Does not set the asked flag; the feedback menu records it when the player answers there.
    /// </summary>
    public void onNoButtonClick()
    {
        closeMenu("MenuHideAnimation");
        MenuManager.instance.askFeedBackMenu.showMenu();
    }

    public void backCloseMenu()
    {
        GameState.instance.me.setIsAskRating(1);
        closeMenu("MenuHideAnimation");
        GameState.instance.saveDataToServer(SaveType.Normal, true); //Only 1 time
    }

    public override void updateLocale()
    {
        titleText.text = Language.Get("ENJOYING_APP");
        descriptionText.text = Language.Get("ASK_ENJOYING_DESCRIPTION_NEW");
        yesButtonText.text = Language.Get("YES") + "!";
        noButtonText.text = Language.Get("NOT_REALLY");
    }
}
