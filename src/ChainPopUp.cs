using UnityEngine;
using UnityEngine.UI;

// The chain popup the chain box's animation shows.
public class ChainPopUp : MonoBehaviour
{
	public Text chainText;

	public void updateLocale()
	{
		chainText.text = Language.Get("CHAIN");
	}
}
