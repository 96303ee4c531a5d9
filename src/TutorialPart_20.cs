/*
 * Page over the result screen. While the page is up it hides the share and replay buttons and
 * makes clicking interactableGO advance. closePage shows both buttons again, so they return only
 * when the page closes through its canClose guard. toNextPage removes the click handler before
 * TutorialManager closes this page and opens the next.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_20 : TutorialPage
{
    private GameObject originalParentGO;
    public GameObject interactableGO;
    public GameObject toHideShareButton;
    public GameObject toHideRePlayButton;

    public override void showPage()
    {
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        toHideShareButton.SetActive(false);
        toHideRePlayButton.SetActive(false);
        // Adding again on every showPage would stack handlers, but toNextPage clears them each
        // time the page advances.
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

            toHideShareButton.SetActive(true);
            toHideRePlayButton.SetActive(true);
        }
    }



    public void toNextPage()
    {
        // Removes every runtime listener on the button, not only the one added in showPage.
        interactableGO.GetComponent<Button>().onClick.RemoveAllListeners();

        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    /// <summary>
    /// Does not call base.updateLocale.
    /// </summary>
    override public void updateLocale()
    {
    }
}
