/*
 * Tutorial page that, once a coroutine wait ends, lifts a button under itself and advances when it
 * is clicked. The wait here is zero seconds, but the work still runs from the coroutine rather
 * than inside showPage. closePage returns the button to its saved parent; toNextPage only removes
 * the listeners and asks the manager for the next page.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class TutorialPart_Part2_00 : TutorialPage
{
    private UnityEngine.GameObject originalParentGO;
    public UnityEngine.GameObject interactableGO;

    public override void showPage()
    {
        canClose = true;
        gameObject.SetActive(true);
        if (this.onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        StartCoroutine(waitForPauseAnimation(0.0f));
    }

    IEnumerator waitForPauseAnimation(float length)
    {
        yield return new UnityEngine.WaitForSeconds(length);

        // closePage uses this value, so the wait must have finished before it runs.
        originalParentGO = interactableGO.transform.parent.gameObject;
        interactableGO.transform.SetParent(transform);
        interactableGO.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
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
            interactableGO.transform.SetParent(originalParentGO.transform);
        }
    }

    public void toNextPage()
    {
        interactableGO.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    public override void updateLocale()
    {
        base.updateLocale();

        speechText.text = Language.Get("TUTORIAL_GACHA_CLOSE");
    }
}
