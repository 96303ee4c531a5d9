/*
 * Tutorial page that waits for the gacha accept button, then moves to the next page; toClosePage
 * instead closes without opening another.
 */
using DG.Tweening;

public class TutorialPart_Gacha_04 : TutorialPage
{
    public UnityEngine.GameObject gachaAcceptBtn;
    public override void showPage()
    {
        canClose = true;
        gameObject.SetActive(true);
        if (this.onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        // Added on each show and removed in toNextPage; closePage leaves it in place.
        gachaAcceptBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
            toNextPage();
        });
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

    public void toClosePage()
    {
        TutorialManager.instance.closePrevTutorialPage();
    }

    public void toNextPage()
    {
        gachaAcceptBtn.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    /// <summary>
    /// Leaves the text as is and skips the base call.
    /// </summary>
    public override void updateLocale()
    {
    }
}
