/*
 * A play-menu ability slot that shows a selection tick and an owned-count badge, and passes its
 * clicks to the play menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityButton : MonoBehaviour
{
	public AbilityConfigId abilityConfigId;
	public Image tickImage;
	
	public RawImage inventoryBg;
	public Text inventoryCountText;

	public void reset()
	{
		tickImage.gameObject.SetActive(false);
		setInventoryCount(GameState.instance.me.getAbility(abilityConfigId));
	}

	public void onClick()
	{
		MenuManager.instance.playMenu.onAbilityButtonClick(this);
	}
	
	public void setInventoryCount(int count)
	{
		// A count of zero or less hides the badge rather than showing 0.
		if (count > 0)
		{
			inventoryBg.gameObject.SetActive(true);
			inventoryCountText.text = count.ToString();
		}
		else
		{
			inventoryBg.gameObject.SetActive(false);
		}
	}
}
