/*
 * Attaches to a GameObject, but its Start and Update callbacks do nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Manager_Menu : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
