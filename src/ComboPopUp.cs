using UnityEngine;

public class ComboPopUp : MonoBehaviour
{
	public void updateLocale()
	{
	}
}
