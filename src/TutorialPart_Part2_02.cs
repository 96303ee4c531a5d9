/*
 * Tutorial page that waits one second after showing, then lifts a button under itself; a click
 * clears the button's listeners and asks the manager to open the next page after two seconds.
 * closePage moves the button back under the parent saved when the wait ended.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class TutorialPart_Part2_02 : TutorialPage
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

        // The one-second wait delays both the reparenting and the click listener.
        StartCoroutine(waitForPauseAnimation(1.0f));
    }

    IEnumerator waitForPauseAnimation(float length)
    {
        yield return new UnityEngine.WaitForSeconds(length);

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
        // Uses the delayed variant with 2 seconds, unlike the immediate call on the other pages.
        TutorialManager.instance.closePrevOpenNextTutorialPageWithDelay(2f);
    }

    public override void updateLocale()
    {
    }
}
