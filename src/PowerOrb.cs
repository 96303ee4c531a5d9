/*
 * Flies a spawned orb toward a board cell's piece and turns that piece into the given special
 * piece once the orb is within one unit of it. setMovement starts the flight and a three-second
 * timer, and whichever finishes first destroys the orb.
 */
using UnityEngine;
using System.Collections;

public class PowerOrb : MonoBehaviour {

	public NormalCustomerClass custPar;

	//current speed
	public float speed = 0.5f;


	// Use this for initialization
	void Start () {

	}

	public void setMovement (JSFBoard selected, JSFPieceDefinition thisDefintion) {
		
		StopAllCoroutines ();
		StartCoroutine (moveToConvertBoard (selected, thisDefintion));
		StartCoroutine (destroyInDueTime());
	}

	IEnumerator destroyInDueTime() {
		yield return new WaitForSeconds (3);
		StopAllCoroutines ();
		Destroy (gameObject);
	}

	IEnumerator moveToConvertBoard (JSFBoard selected, JSFPieceDefinition thisDefintion) {
		while (true) {
			// If the cell empties mid-flight, the orb is destroyed without converting anything.
			if (selected.isFilled) { 
				float step = speed * Time.deltaTime;
				transform.position = Vector3.MoveTowards (transform.position, selected.piece.position, step);
				Vector3 distance = transform.position - selected.piece.position;

				yield return null;
				if (distance.sqrMagnitude < 1) {
					
					selected.convertToSpecialNoDestroy(thisDefintion, 0);
					break;
				}
			} else {
				break;
			}
		}
		StopAllCoroutines ();
		Destroy (gameObject);
	}






}
