/*
 * Keeps a single back button alive across scene loads; it loads the first scene it saw and hides
 * while that scene is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SA_BackButton : DefaultPreviewButton {

	public static string firstLevel = string.Empty;

	void Start() {
		// firstLevel is static, so any button that starts after the first one destroys itself.
		if(firstLevel != string.Empty) {
			Destroy (gameObject);
			return;
		}
	
		DontDestroyOnLoad(gameObject);
		
		if(firstLevel == string.Empty) {
			firstLevel = LevelName;
		}
	}


	void FixedUpdate()  {
		if(LevelName.Equals(firstLevel)) {
			GetComponent<Renderer>().enabled = false;
			GetComponent<Collider>().enabled = false;
		}
		else  {
			GetComponent<Renderer>().enabled = true;
			GetComponent<Collider>().enabled = true;
		}
	}


	override protected  void OnClick() {
		base.OnClick ();
		GoBack();
	}

    public string LevelName
    {
        get {
			return SceneManager.GetActiveScene().name;
		}
    }

    private void GoBack()
    {
        SA_Singleton<SALevelLoader>.instance.LoadLevel(firstLevel);
    }
} 
