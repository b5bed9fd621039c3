// Stand-ins for the preview-scene helpers of an outside plug-in, which the SA_ scripts extend.
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>A click on the object (the engine's OnMouseDown) calls OnClick.</summary>
public abstract class SAOnClickAction : MonoBehaviour {
	void OnMouseDown() { OnClick(); }
	protected abstract void OnClick();
}

/// <summary>A click on the object (the engine's OnMouseDown) calls OnClick.</summary>
public class DefaultPreviewButton : MonoBehaviour {
	void OnMouseDown() { OnClick(); }
	protected virtual void OnClick() { }
}

/// <summary>The one T of the scene, made on a new object kept across scenes when there is none.</summary>
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	public static T instance {
		get {
			T found = FindObjectOfType<T>();
			if (found == null) {
				found = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(found);
			}
			return found;
		}
	}
}

public class SALevelLoader : MonoBehaviour {
	public void LoadLevel(string name) { SceneManager.LoadScene(name); }
}

public static class PreviewScreenUtil {
	/// <summary>The object's renderer bounds as a Rect in screen pixels, through Camera.main.</summary>
	public static Rect getObjectBounds(GameObject obj) {
		Bounds b = obj.GetComponent<Renderer>().bounds;
		Vector3 min = Camera.main.WorldToScreenPoint(b.min);
		Vector3 max = Camera.main.WorldToScreenPoint(b.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
}
