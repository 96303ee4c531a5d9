/*
 * Plain tutorial page that shows and hides itself, fires the page callbacks and advances when
 * toNextPage is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialPart_Gacha_08 : TutorialPage
{
    public override void showPage()
    {
        canClose = true;
        gameObject.SetActive(true);
        if (this.onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }
    }

    public override void closePage()
    {
        // canClose drops to false on the first close, so a second close does nothing until
        // showPage runs again.
        if (this.canClose == true)
        {
            this.canClose = false;
            gameObject.SetActive(false);
            if (this.onHidePageFunc != null)
            {
                onHidePageFunc(this);
            }
        }
    }

    public void toNextPage()
    {
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    public override void updateLocale()
    {
        base.updateLocale();

        speechText.text = Language.Get("TUTORIAL_GACHA_6");
    }
}
