using UnityEngine;

public class ChainPopUp : MonoBehaviour
{
	public void updateLocale()
	{
	}
}
