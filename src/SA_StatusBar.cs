/*
 * The static text property finds a status bar in the scene on every access. Setting it writes to
 * both title and shadow; with no status bar present, get returns empty and set does nothing.
 */
using UnityEngine;

public class SA_StatusBar : MonoBehaviour {

	public TextMesh title;
	public TextMesh shadow;
	

	public static string text {

		get {
			SA_StatusBar instance = FindObjectOfType<SA_StatusBar>();
			if(instance == null) {
				return string.Empty;
			}
			
			return instance.title.text;
		}
		
		set {
			SA_StatusBar instance = FindObjectOfType<SA_StatusBar>();
			if(instance == null) {
				return;
			}
			
			instance.SetText(value);
		}
		
	}


	public void SetText(string text) {
		title.text = text;
		shadow.text = text;
	}
}
