/*
 * Tutorial page that waits half a second after showing, then lifts a button under itself and
 * advances when it is clicked. closePage puts the button back under its saved parent; toNextPage
 * does not move it back, and only clears the listeners before asking the manager for the next
 * page.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class TutorialPart_Part2_01 : TutorialPage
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

        StartCoroutine(waitForPauseAnimation(0.5f));
    }

    IEnumerator waitForPauseAnimation(float length)
    {
        yield return new UnityEngine.WaitForSeconds(length);

        // Runs 0.5 seconds after showPage; until then originalParentGO is unset and no click
        // listener exists.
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

    /// <summary>
    /// Empty and skips the base call, so no text is set here.
    /// </summary>
    public override void updateLocale()
    {
    }
}
