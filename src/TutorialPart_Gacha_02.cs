using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gacha step that is skipped for players who already unlocked more characters than
/// numberOfUniqueCharBeforeGacha. It otherwise shows its speech and advances through toNextPage.
/// </summary>
public class TutorialPart_Gacha_02 : TutorialPage
{
    public int numberOfUniqueCharBeforeGacha;
    public override void showPage()
    {
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        // Checked after the page is shown and its callback runs. Example: threshold 1 and 2
        // unlocked gives 2 > 1, so the page skips; with 1 unlocked it stays.
        if (GameState.instance.me.getGachaUnlockedCount() > numberOfUniqueCharBeforeGacha)
        {
            toSkipPage();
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

    public void toNextPage()
    {
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    public void toSkipPage()
    {
        // Hands the jump of 3 pages to TutorialManager.
        TutorialManager.instance.skipByPages(3);
    }

    override public void updateLocale()
    {
        base.updateLocale();
        speechText.text = Language.Get("TUTORIAL_GACHA_2");
    }
}
