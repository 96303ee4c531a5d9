using UnityEngine;

/*
 * On a seat's "Damage" child: takes the sushi that reaches the seated customer's mouth.
 */
public class DamageScript : MonoBehaviour
{
	public void setMouthAction()
	{
	}

	public void checkForFlyingSushi()
	{
	}

	public void custMinusHealth(float amount)
	{
	}

	public void disableDialogueBox()
	{
	}
}
