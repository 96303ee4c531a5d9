/*
 * Power-up selection step. showPage grants 6 diamonds, swaps the power description for a fixed
 * prompt and wires each tick button to checkToNextPage. It dims and disables the buttons in
 * toDeactivateGO and wires the play button to toClosePage. checkToNextPage enables those buttons
 * only while every power-up shows its tick. toClosePage unwires everything, restores the
 * description and closes the page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialPart_22 : TutorialPage
{
    public GameObject playButton;
    public List<GameObject> allToTicksGo;
    public List<GameObject> toDeactivateGO;

    public Text powerDesc;
    /// <summary>
    /// Power description text saved in showPage and put back in toClosePage.
    /// </summary>
    string prevString;

    public override void showPage()
    {

        // Added each time showPage runs, before the page is activated.
        GameState.instance.me.setDiamond(GameState.instance.me.diamond + 6);
        
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }



        // Saved before overwriting so toClosePage can restore the description.
        prevString = powerDesc.text;
        powerDesc.text = "Select All Power-Ups";

        for (int x = 0; x < allToTicksGo.Count; x++)
        {
            allToTicksGo[x].GetComponent<Button>().onClick.AddListener(delegate () {
                checkToNextPage();
            });
        }

        for (int x = 0; x < toDeactivateGO.Count; x++)
        {
            toDeactivateGO[x].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            toDeactivateGO[x].GetComponent<Button>().interactable = false;

            // Hiding the children along with the 0.5 alpha and disabled button makes each button
            // look and act inactive.
            for (int y = 0; y < toDeactivateGO[x].transform.GetChildCount(); y++)
            {
                toDeactivateGO[x].transform.GetChild(y).gameObject.SetActive(false);
            }
        }

        playButton.GetComponent<Button>().onClick.AddListener(delegate () {
            toClosePage();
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
        }
    }

    /// <summary>
    /// Counts tick buttons whose PowerTick child is active, so it relies on PowerTick already
    /// showing the click's result when this listener runs. Example: with three power-ups and two
    /// ticked, 2 ≠ 3 and the buttons stay dimmed. Ticking the third gives 3 = 3 and restores full
    /// alpha, interaction and children. Unticking one dims them again.
    /// </summary>
    public void checkToNextPage()
    {
        int ticked = 0;
        foreach (GameObject go in allToTicksGo)
        {
            if (go.transform.Find("PowerTick").gameObject.activeSelf)
            {
                ticked++;
            }
        }

        if (ticked == allToTicksGo.Count)
        {
            for (int x = 0; x < toDeactivateGO.Count; x++)
            {
                toDeactivateGO[x].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                toDeactivateGO[x].GetComponent<Button>().interactable = true;

                for (int y = 0; y < toDeactivateGO[x].transform.GetChildCount(); y++)
                {
                    toDeactivateGO[x].transform.GetChild(y).gameObject.SetActive(true);
                }
            }
        } else
        {
            for (int x = 0; x < toDeactivateGO.Count; x++)
            {
                toDeactivateGO[x].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                toDeactivateGO[x].GetComponent<Button>().interactable = false;

                for (int y = 0; y < toDeactivateGO[x].transform.GetChildCount(); y++)
                {
                    toDeactivateGO[x].transform.GetChild(y).gameObject.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Listeners are removed here so a later showPage does not add a second set.
    /// </summary>
    public void toClosePage()
    {
        for (int x = 0; x < allToTicksGo.Count; x++)
        {
            allToTicksGo[x].GetComponent<Button>().onClick.RemoveAllListeners();
        }

        playButton.GetComponent<Button>().onClick.RemoveAllListeners();

        powerDesc.text = prevString;
        // Closes this page without opening another.
        TutorialManager.instance.closePrevTutorialPage();
    }

    override public void updateLocale()
    {
    }
}
