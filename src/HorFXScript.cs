using UnityEngine;

public class horFXScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Destroys the parent object, which takes this object with it.
    /// </summary>
    void selfDestructAfterAnim() {
        Destroy(transform.parent.gameObject);
    }
}
