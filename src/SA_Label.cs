/*
 * text reads the first TextMesh found on this object or its children and writes to all of them,
 * returning empty when there is none.
 */
using UnityEngine;

public class SA_Label : MonoBehaviour {


	public  string text {

		get {
			if(gameObject == null) {
				return string.Empty;
			}

			TextMesh t = gameObject.GetComponentInChildren<TextMesh>();
			if(t != null) {
				return t.text;
			}

			return string.Empty;
		}

		set {
			if(gameObject == null) {
				return;
			}

			TextMesh[] ms = gameObject.GetComponentsInChildren<TextMesh>();
			foreach(TextMesh m in ms) {
				if(m != null) {
					m.text =  value;
				}
			}
		}
	}
}
