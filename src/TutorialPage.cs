/*
 * Base for tutorial pages. init hides the page and localises its text, and subclasses supply show
 * and close behaviour that fires the optional callbacks. The in-game skip button sends the manager
 * to index 13.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialPage: MonoBehaviour {
	public delegate void OnShowPage(TutorialPage page);
	public OnShowPage onShowPageFunc;

	public delegate void OnHidePage(TutorialPage page);
	public OnHidePage onHidePageFunc;
	public JSFGameManager gm { get { return JSFUtils.gm; } }
	int skipGamePlayIndex = 13;
	public Text speechText;

	[HideInInspector]
	public bool canClose = false;
	public virtual void init()
	{
		this.gameObject.SetActive(false);
		updateLocale ();
	}
	public virtual void showPage()
	{
	}

	public virtual void closePage()
	{
	}

	public virtual void inGameSkipButtonPressed()
	{
		TutorialManager.instance.skipButtonPressed (skipGamePlayIndex);
	}

	public virtual void updateLocale()
	{
		
	}
}
