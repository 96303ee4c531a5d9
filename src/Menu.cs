/*
 * Base for the menus: init caches the Animator and hides the object, and showMenu activates it and
 * notifies onShowMenuFunc. closeMenu either plays a named hide animation or calls onMenuClosed at
 * once. canClose ignores repeated closes until the next showMenu.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public delegate void OnShowMenu (Menu menu);
	public delegate void OnHideMenu (Menu menu);

	public OnShowMenu onShowMenuFunc;
	public OnHideMenu onHideMenuFunc;

	protected bool isInit = false;

	private Animator animator;
	private bool canClose = false;

	public virtual void init () {
		isInit = true;
		canClose = true;
		animator = GetComponent<Animator>();
		gameObject.SetActive (false);
	}

	public virtual void updateLocale () {

	}

	public virtual void showMenu () {
		canClose = true;
		gameObject.SetActive (true);
		if (onShowMenuFunc != null) {
			onShowMenuFunc (this);
		}
	}

	public virtual void closeMenu (string animationName) {
		if (canClose) {
			canClose = false;
			// With both an Animator and a name, only the animation plays and onMenuClosed is not
			// called from here.
			if (animator != null && animationName != null) {
				animator.Play (animationName);
			} else {
				onMenuClosed ();
			}
		}
	}

	protected virtual void onMenuClosed () {
		gameObject.SetActive (false);
		if (onHideMenuFunc != null) {
			onHideMenuFunc (this);
		}
	}
}
