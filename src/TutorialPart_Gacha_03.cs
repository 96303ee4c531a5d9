/*
 * Tutorial page that lifts one button under itself, relabels a spin text as FREE and moves on when
 * the button is clicked. showPage saves the button's parent and the old text; toNextPage or
 * closePage put the parent back, and toNextPage also restores the text.
 */
using DG.Tweening;

public class TutorialPart_Gacha_03 : TutorialPage
{
    private UnityEngine.GameObject originalParentGO;
    public UnityEngine.GameObject interactableGO;

    public UnityEngine.UI.Text spinDescription;
    private string prevDesc;

    public override void showPage()
    {
        canClose = true;
        gameObject.SetActive(true);
        if (this.onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        // Saved here, so closePage and toNextPage need showPage to have run first.
        originalParentGO = interactableGO.transform.parent.gameObject;
        interactableGO.transform.SetParent(transform);
        interactableGO.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            toNextPage();
        });

        prevDesc = spinDescription.text;
        spinDescription.text = "FREE";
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
            interactableGO.transform.SetParent(originalParentGO.transform);
        }
    }

    public void toNextPage()
    {
        // Clears every listener added at runtime, so a later show does not leave two advance
        // handlers on the button.
        interactableGO.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        interactableGO.transform.SetParent(originalParentGO.transform);

        spinDescription.text = prevDesc;
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    public override void updateLocale()
    {
        base.updateLocale();
    }
}
