/*
 * Offers to open a feedback email. Accepting gives the same reward as rating and opens a prefilled
 * mailto link, while declining or backing out only records that the player was asked.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AskFeedBackMenu : Menu
{
    public Text titleText;
    public Text descriptionText;
    public Text feedBackButtonText;
    public Text laterButtonText;
    public Text noThanksButtonText;

    /// <summary>
    /// Subject and body are filled only by updateLocale, which must therefore have run before a
    /// feedback click.
    /// </summary>
    private string emailSubject;
    private string emailBody;

    public void onFeedBackButtonClick()
    {
        GameState.instance.me.setIsAskRating(1);
        GameState.instance.me.setDiamond(GameState.instance.me.diamond + 200);
        GameState.instance.me.setEnergy(GameState.instance.me.energyCapacity);
        GameState.instance.askedToOverwriteData = false;
        GameState.instance.saveDataToServer(SaveType.Transaction, true); //Only 1 time
        closeMenu("MenuHideAnimation");

        SendEmail("support@studio.example", emailSubject, emailBody);
        GameState.instance.me.setShowRewardMsgForRating(2);
        MenuManager.instance.thanksMenu.showMenu(ThanksEnum.GiveFeedbackDiamonds, 200);
    }

    public void onNoThanksButtonClick()
    {
        GameState.instance.me.setIsAskRating(1);
        closeMenu("MenuHideAnimation");
        GameState.instance.saveDataToServer(SaveType.Normal, true); //Only 1 time
    }

    public void backCloseMenu()
    {
        onNoThanksButtonClick();
    }

    public void SendEmail(string email, string subject, string body)
    {
        subject = MyEscapeURL(subject);
        body = MyEscapeURL(body);
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    public string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public override void updateLocale()
    {
        titleText.text = Language.Get("ENJOYING_APP");
        // The {0} placeholder in the localised text receives a blank line.
        descriptionText.text = string.Format(Language.Get("FEEDBACK_DESCRIPTION_NEW"), "\n\n");
        feedBackButtonText.text = Language.Get("OK_SURE");
        laterButtonText.text = Language.Get("LATER");
        noThanksButtonText.text = Language.Get("NO_THANKS");
        emailSubject = Language.Get("FEEDBACK_EMAIL_SUBJECT");
        emailBody = Language.Get("FEEDBACK_EMAIL_BODY");
    }
}
