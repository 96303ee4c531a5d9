// Part of the iTween stand-in: hosts the tween coroutines on the object being tweened.
using UnityEngine;

public class iTweenRunner : MonoBehaviour {
}
