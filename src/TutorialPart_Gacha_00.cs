/*
 * Gacha intro page. showPage starts a 0.6 s wait. After the wait, the coroutine records
 * interactableGO's parent, moves it under this page and wires its click to toNextPage. closePage
 * moves it back under the recorded parent. toNextPage removes the click handler before
 * TutorialManager closes this page and opens the next.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialPart_Gacha_00 : TutorialPage
{
    private GameObject originalParentGO;
    public GameObject interactableGO;

    public override void showPage()
    {
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }


        // Deactivating this page stops its coroutines, so if it closes within 0.6 s the move never
        // happens.
        StartCoroutine(waitForPauseAnimation(0.6f));
    }

    IEnumerator waitForPauseAnimation(float length)
    {
        yield return new WaitForSeconds(length);

        originalParentGO = interactableGO.transform.parent.gameObject;
        // SetParent keeps world position by default, so the button stays in place but now belongs
        // to the page.
        interactableGO.transform.SetParent(this.transform);
        interactableGO.GetComponent<Button>().onClick.AddListener(delegate () {
            toNextPage();
        });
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

            // Runs after the page is deactivated; moving the button back out of the hidden page
            // lets it show under its old parent again.
            interactableGO.transform.SetParent(originalParentGO.transform);
        }
    }

    public void toNextPage()
    {
        interactableGO.GetComponent<Button>().onClick.RemoveAllListeners();
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    override public void updateLocale()
    {
        base.updateLocale();
        speechText.text = Language.Get("TUTORIAL_GACHA_0");
    }
}
