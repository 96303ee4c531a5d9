/*
 * Shows a loading screen with a random localized tip. When given a target scene, it switches to
 * that scene once onAnimationEnded is called. The tip keys are built in init, so init must run
 * before showMenu(Scene). updateLocale shows the Korean background for Korean and the English one
 * otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingMenu : Menu {
	public Texture loadingScreenEN;
	public Texture loadingScreenKOR;
	private List<string>loadingTips;
	public Text tipText;
	public override void init () {
		base.init ();
		loadingTips = new List<string>();
		loadingTips.Add("LOADING_TIP_1");
		
		loadingTips.Add("LOADING_TIP_2");

		loadingTips.Add("LOADING_TIP_3");

		loadingTips.Add("LOADING_TIP_4");

		loadingTips.Add("LOADING_TIP_5");

		loadingTips.Add("LOADING_TIP_6");

		loadingTips.Add("LOADING_TIP_7");

		loadingTips.Add("LOADING_TIP_8");

		// Random.Range with ints excludes the upper bound, so with these 9 keys the index runs from
		// 0 to 8.
		loadingTips.Add ("LOADING_TIP_12");

	}

	private Scene sceneToLoad;

	public void showMenu (Scene sceneToLoad) {
		this.sceneToLoad = sceneToLoad;
		// Every key is equally likely on each showing.
		int random = Random.Range (0, loadingTips.Count);
		// Replaces the HTML apostrophe entity in the tip text with a plain apostrophe.
		tipText.text = Language.Get (loadingTips[random]).Replace("&#39;", "'");
		if (sceneToLoad != null) {
			// The banner ad is hidden only when a scene change follows.
			GameState.instance.showBannerAd (false);
		}
		showMenu ();
	}

	public void onAnimationEnded () {
		// A null animation name hides the menu at once. The scene change and the unloading of
		// unused assets follow only when a scene was given.
		closeMenu (null);
		if (sceneToLoad != null) {
			GameState.instance.doGoToScene (sceneToLoad);
            Resources.UnloadUnusedAssets();
		}
	}

	public override void updateLocale () {
		switch (GameState.instance.me.localeConfigId) {
		case LocaleConfigId.Korean:
			GetComponent<RawImage>().texture=loadingScreenKOR;
			break;
		default:
			GetComponent<RawImage>().texture=loadingScreenEN;
			break;
		}
	}
}
