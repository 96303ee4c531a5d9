using UnityEngine;

/*
 * On a seat's "Damage" child: takes the sushi that reaches the seated customer's mouth.
 */
public class DamageScript : MonoBehaviour
{
	NormalCustomerClass customer {
		get { return transform.parent.Find("Customer(Clone)").GetComponent<NormalCustomerClass>(); }
	}

	// The customer opens its mouth for the sushi on its way.
	public void setMouthAction()
	{
		customer.transform.Find("mouthPos").gameObject.SetActive(true);
	}

	// A sushi has arrived: the mouth closes when it was the last one on its way.
	public void checkForFlyingSushi()
	{
		if (customer.pendingDamage <= 1) {
			customer.transform.Find("mouthPos").gameObject.SetActive(false);
		}
	}

	public void custMinusHealth(float amount)
	{
		NormalCustomerClass c = customer;
		c.life -= amount;
		c.lifeDown();
		c.lifeDownMain();
		c.StartCoroutine(c.lifeDownAnim());
	}

	public void disableDialogueBox()
	{
		transform.parent.GetComponent<targetScript>().dialogueBox.SetActive(false);
	}
}
