using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain speech page: showing runs the show callback, toNextPage moves to the next tutorial page,
/// and closePage hides it once per showing.
/// </summary>
public class TutorialPart_Gacha_01 : TutorialPage
{
    public override void showPage()
    {
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }
    }

    public override void closePage()
    {
        if (canClose)
        {
            canClose = false;
            this.gameObject.SetActive(false);
            if (onHidePageFunc != null)
            {
                onHidePageFunc(this);
            }
        }
    }

    /// <summary>
    /// Wired from outside; nothing in this class calls it.
    /// </summary>
    public void toNextPage()
    {
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    override public void updateLocale()
    {
        base.updateLocale();
        // Sets the speech text for this page.
        speechText.text = Language.Get("TUTORIAL_GACHA_1");
    }
}
