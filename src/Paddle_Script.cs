/*
 * Attaches to a GameObject, but its Start and Update callbacks do nothing.
 */
using UnityEngine;


public class Paddle_Script : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
