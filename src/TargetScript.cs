/*
 * Marks one of four customer placeholders as the current target and hands it to the game manager.
 * Each placeholder runs Start, which finds all four by tag, clears its own marker and selects
 * itself if tagged cPlaceHolder0. A tap clears the other three markers, then either selects this
 * placeholder or, if it was already selected, opens its customer's detail view.
 */
using UnityEngine;
using System.Collections.Generic;

public class targetScript : MonoBehaviour {

	public GameObject inGameManager;
    public GameObject jsfGameManager;
	public GameObject dialogueBox;
    public bool targetted;
    /// <summary>
    /// The four placeholders found by tag in Start, this object included.
    /// </summary>
    private List<GameObject> custGOs;

    /// <summary>
    /// Reads the shared manager from JSFUtils; it is used only for the canMove check.
    /// </summary>
    private JSFGameManager gm {
        get { return JSFUtils.gm; }
    }

	// Use this for initialization
	void Start () {
        custGOs = new List<GameObject>();
		custGOs.Add (GameObject.FindGameObjectWithTag ("cPlaceHolder0"));
		custGOs.Add (GameObject.FindGameObjectWithTag ("cPlaceHolder1"));
		custGOs.Add (GameObject.FindGameObjectWithTag ("cPlaceHolder2"));
		custGOs.Add (GameObject.FindGameObjectWithTag ("cPlaceHolder3"));

		transform.FindChild ("targetImg").gameObject.SetActive (false);
		transform.GetComponent<targetScript>().targetted=false;
		transform.FindChild ("Damage").gameObject.SetActive (true);

        if (this.gameObject.tag == "cPlaceHolder0") {
            transform.FindChild("targetImg").gameObject.SetActive(true);
            transform.GetComponent<targetScript>().targetted = true;
            jsfGameManager.gameObject.GetComponent<JSFGameManager>().stmPlaceHolder = this.gameObject;
        }
    }


	public void onCustomerPress(){

        // Taps are ignored while moves are blocked or a tutorial is running.
        if (gm.canMove && !TutorialManager.instance.tutorialActive) {
            // removeTarget skips this object, so its marker still shows whether this is a first or
            // repeat tap when changeTarget runs.
            removeTarget();
            changeTarget(this.gameObject);
        }
	}

	public void changeTarget(GameObject objecthit){
		
		if (objecthit.transform.FindChild ("targetImg").gameObject.activeSelf == false) {  //new icon
			objecthit.transform.FindChild ("targetImg").gameObject.SetActive (true);
			objecthit.transform.GetComponent<targetScript> ().targetted = true;
			jsfGameManager.gameObject.GetComponent<JSFGameManager>().stmPlaceHolder = objecthit.gameObject;
		} else if (objecthit.transform.FindChild ("targetImg").gameObject.activeSelf == true) {   //same icon
			inGameManager.transform.GetComponent<GamePlaySceneManager> ().showCharDetail (objecthit.transform.Find("Customer(Clone)").gameObject);
		}
	}


	public void removeTarget(){
        if (custGOs != null)
        {
            foreach (GameObject myCusts in custGOs)
            {
                if (myCusts != this.gameObject)
                {
                    myCusts.transform.FindChild("targetImg").gameObject.SetActive(false);
                    myCusts.transform.GetComponent<targetScript>().targetted = false;
                }
            }
        }
    }
	/// <summary>
	/// Hides the marker only; targetted keeps its value.
	/// </summary>
	public void removeVisibilityTarget(){
		transform.FindChild ("targetImg").gameObject.SetActive (false);
	}
}
