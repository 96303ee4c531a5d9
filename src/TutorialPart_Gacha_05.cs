/// <summary>
/// Plain tutorial page: shows and hides itself, reports both through the page callbacks and sets
/// its speech text from a language key.
/// </summary>
public class TutorialPart_Gacha_05 : TutorialPage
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

        // Set after the base call, so this key is the text shown.
        speechText.text = Language.Get("TUTORIAL_GACHA_3");
    }
}
