/*
 * Caches the manager and offers Reset, which returns the first total_elements transforms to their
 * local origin. anim_bg copies each element's xyz_Mod offset and current position into per-element
 * arrays, sets each flip to 1, then yields every frame indefinitely.
 */
using UnityEngine;
using System.Collections;

public class spec_anim_SummerBeach : MonoBehaviour {
	Manager_Game c_GAME;

	public int total_elements;
	public Transform[] _element;
	public float[] _anim_time;
	public bool[] _is_clone;
	public int[] _clone_ind;
	public bool[] is_continuous;
	public Vector3[] xyz_Mod;

	// Use this for initialization
	void Awake () {
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
	}

	void Start() {
	}

	public void Reset() {
		for(int i = 0; i < total_elements; ++i) {
			_element[i].localPosition = new Vector3(0.0f,0.0f,0.0f);
		}
	}

	IEnumerator anim_bg() {
		Vector3[] _pos = new Vector3[total_elements];
		Vector3[] curr_pos = new Vector3[total_elements];
		float[] flip = new float[total_elements];
		float[] anim_interval = new float[total_elements];

		for(int i = 0; i < total_elements; ++i) {
			flip[i] = 1.0f;
			_pos[i] = new Vector3(xyz_Mod[i].x,xyz_Mod[i].y,xyz_Mod[i].z);
			curr_pos[i] = _element[i].localPosition;
		}

		while (true) {
			yield return null;
		}
	}
}
