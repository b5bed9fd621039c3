/*
 * Awake gives this renderer its own copy of its material, so setting texture changes only this
 * object.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GetComponent<Renderer>().material =  new Material(GetComponent<Renderer>().material);
	}


	public Texture texture {

		get {
			return GetComponent<Renderer>().material.mainTexture;
		}

		set {
			GetComponent<Renderer>().material.mainTexture =  value;
		}
	}


	
}
