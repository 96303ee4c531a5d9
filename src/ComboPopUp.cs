using UnityEngine;
using UnityEngine.UI;

// The combo popup the chain box's animation shows.
public class ComboPopUp : MonoBehaviour
{
	public Text comboText;

	public void updateLocale()
	{
		comboText.text = Language.Get("COMBO");
	}
}
