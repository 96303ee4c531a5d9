/*
 * Flies a sushi piece to a customer's mouth after a staggered delay, then applies its score as
 * damage and removes the piece. startSendingSushi picks one of two coroutines by checkSpecialPiece
 * and at once tells the target's Damage child to start its mouth action. Each coroutine waits,
 * tweens the piece to the target's mouthPos child over speedOfTransition seconds, and waits that
 * long again. It then reports to the same DamageScript, lowers the customer's pendingDamage if it
 * is above zero, and destroys the piece.
 */
using UnityEngine;
using System.Collections;

public class SushiToMouthScript : MonoBehaviour {
	public bool checkSpecialPiece = false;
	public float scoreForThisPiece;
	public GameObject damageDisplay;
	public GameObject placeHolderTarget;
	public float speedOfTransition;
	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// The delay argument counts tenths of a second, so 3 gives 0.3 seconds; pieces sent with
	/// rising counts arrive one after another.
	/// </summary>
	public void startSendingSushi(int delay)
	{
		float delayTime = delay*0.1f;
		if(!checkSpecialPiece)
		{
			StartCoroutine(SendToMouth(delayTime));
			placeHolderTarget.gameObject.transform.FindChild ("Damage").transform.GetComponent<DamageScript> ().setMouthAction ();
		}
		else
		{
			StartCoroutine(SendToMouthSpecial(delayTime));
			placeHolderTarget.gameObject.transform.FindChild ("Damage").transform.GetComponent<DamageScript> ().setMouthAction ();
		}

		
	}

	IEnumerator SendToMouth(float delay)
	{
		yield return new WaitForSeconds (delay);
		iTween.MoveTo( gameObject, placeHolderTarget.gameObject.transform.FindChild ("mouthPos").transform.position, speedOfTransition);
		iTween.ScaleTo( gameObject, new Vector3(0.2f,0.2f,0.2f), speedOfTransition);
		iTween.FadeTo(gameObject,255f,speedOfTransition/5f);
		yield return new WaitForSeconds (speedOfTransition);
		placeHolderTarget.gameObject.transform.FindChild ("Damage").transform.GetComponent<DamageScript> ().checkForFlyingSushi ();
		placeHolderTarget.gameObject.transform.FindChild ("Damage").transform.GetComponent<DamageScript> ().custMinusHealth (scoreForThisPiece);
		// pendingDamage is only lowered while it is positive, so this step never takes it below
		// zero.
		if(placeHolderTarget.transform.Find("Customer(Clone)").GetComponent<NormalCustomerClass>().pendingDamage > 0)
		{
			placeHolderTarget.transform.Find("Customer(Clone)").GetComponent<NormalCustomerClass>().pendingDamage -= 1;
		}
		Destroy (gameObject);
	}

	IEnumerator SendToMouthSpecial(float delay)
	{
		yield return new WaitForSeconds (delay);
		iTween.MoveTo( gameObject, placeHolderTarget.gameObject.transform.FindChild ("mouthPos").transform.position, speedOfTransition);
		// Special pieces are scaled to zero over a zero duration instead of being shrunk to 0.2
		// during the flight.
		iTween.ScaleTo( gameObject, new Vector3(0f,0,0f), 0f);
		yield return new WaitForSeconds (speedOfTransition);
		placeHolderTarget.gameObject.transform.FindChild ("Damage").transform.GetComponent<DamageScript> ().checkForFlyingSushi ();

		placeHolderTarget.gameObject.transform.FindChild ("Damage").transform.GetComponent<DamageScript> ().custMinusHealth (scoreForThisPiece);
		if(placeHolderTarget.transform.Find("Customer(Clone)").GetComponent<NormalCustomerClass>().pendingDamage > 0)
		{
			placeHolderTarget.transform.Find("Customer(Clone)").GetComponent<NormalCustomerClass>().pendingDamage -= 1;
		}
		Destroy (gameObject);
	}
}
