/*
 * Base class for a screen with a UI panel and a scene panel. startScene shows both panels and
 * sends sceneName as an analytics view. endScene hides both panels, and subclasses override the
 * empty hooks.
 */
using UnityEngine;

public class Scene : MonoBehaviour {
	[HideInInspector]
	public string sceneName;

	protected bool isInit = false;

	public GameObject uiPanel;
	public GameObject scenePanel;

	public virtual void init(){
		isInit = false;

		scenePanel.SetActive(false);
	}

	public virtual void startScene(){
		if(uiPanel != null) {
			uiPanel.SetActive(true);
		}
		if(scenePanel != null){
			scenePanel.SetActive(true);
		}
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView(sceneName);
	}

	public virtual void onSceneReady(){

	}

	public virtual void endScene(){
		if(uiPanel != null) {
			uiPanel.SetActive(false);
		}
		if(scenePanel != null){
			scenePanel.SetActive(false);
		}
	}

	public virtual void updateLocale(){

	}
}
