/*
 * Lifts one object under this page while shown, returns it to its saved parent in toNextPage, then
 * lets the manager open the next page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialPart_Gacha_07 : TutorialPage
{
    private GameObject originalParentGO;
    public GameObject interactableGO;

    public override void showPage()
    {
        canClose = true;
        gameObject.SetActive(true);
        if (this.onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        // Saved for toNextPage; closePage does not move the object back.
        originalParentGO = interactableGO.transform.parent.gameObject;
        interactableGO.transform.SetParent(transform);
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
        // Needs showPage to have saved originalParentGO first.
        interactableGO.transform.SetParent(originalParentGO.transform);
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    public override void updateLocale()
    {
        base.updateLocale();

        // Applied after the base call, so this key is the final text.
        speechText.text = Language.Get("TUTORIAL_GACHA_5");
    }
}
