using UnityEngine;


/// <summary>
/// Empty component: Start and Update do nothing, so it has no runtime effect.
/// </summary>
public class SHAPE_SHOOTER : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
