/*
 * An exit-confirmation dialog that pauses the game the same way the pause menu does, and offers
 * download, quit or cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromoConfirmExitMenu : Menu 
{
	public Text downloadButtonText;
	public Text exitButtonText;
	public Text cancelButtonText;
	
	public RawImage texture;
	
	public string gameExitBannerLink;
	public string gameExitBannerAttachment;
	
	public override void showMenu()
	{
		base.showMenu();
		Time.timeScale = 0f;
		JSFUtils.gm.isPauseGame = true;
	}
	
	public override void closeMenu(string animationName)
	{
		base.closeMenu(animationName);
		Time.timeScale = 1f;
		JSFUtils.gm.isPauseGame = false;
	}
	
	public void onDownloadButtonClick()
	{
		// The configured banner link opens only when it is non-empty and its attachment texture
		// has loaded; otherwise the fixed store link below opens.
		if (gameExitBannerLink != null && gameExitBannerLink != string.Empty && GameState.instance.textures.ContainsKey(gameExitBannerAttachment))
		{
			Application.OpenURL(gameExitBannerLink);
		}
		else
		{
			Application.OpenURL("market://details?id=com.syderex.konbini");
		}
	}
	
	public void onExitGameClick()
	{
		Application.Quit();
	}

	public void backCloseMenu()
	{
		onCancelClick();
	}

	public void onCancelClick()
	{
		// Cancel and back both close through closeMenu, which resumes time and clears the pause
		// flag.
		closeMenu("MenuHideAnimation");
	}
	
	public override void updateLocale()
	{
		downloadButtonText.text = Language.Get("DOWNLOAD");
		exitButtonText.text = Language.Get("EXIT_GAME");
		cancelButtonText.text = Language.Get("CANCEL");
	}
}
