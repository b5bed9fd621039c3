/*
 * Slides a set of menu transforms between their on and off local positions, one after another, and
 * switches the matching box colliders to the same state. Animate_Sequence records the target
 * state, sets the colliders, and restarts the coroutine. Reset_If_Off stops any running slide and
 * snaps the elements to their off positions, but only while the section is off. Frame time comes
 * from the Manager_Game component on the object named "Manager", which Awake looks up, so that
 * object must exist by then.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu_Animation : MonoBehaviour {

	private Manager_Game c_GAME;

	[Header("Menu Element")]
	public Material material_M;
	/// <summary>
	/// Number of entries the loops read from moving_Element_M, mov_ON_M and move_OFF_M; each array
	/// needs at least this many.
	/// </summary>
	public int total_moving_M;
	public Transform[] moving_Element_M;
	public Vector3[] mov_ON_M;
	public Vector3[] move_OFF_M;
	[Header("Menu Sensors")]
	public bool has_Sensors;
	public int total_Sensors;
	public BoxCollider[] menu_item_Sensor;

	// ETC.
	private bool Menu_Section_on = false;

	void Awake()
	{
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
	}

	void Start () {
		Reset_If_Off ();
	}
	
	// BASIC TOOLS ---------------------------------------------------
	public void Reset_If_Off()
	{
		// Stops a running slide first, so it cannot overwrite the snapped positions on a later
		// frame.
		StopCoroutine ("animation_sequence_Menu_Section");
		if (!Menu_Section_on) {
			for (int e = 0; e < total_moving_M; e++) {
				moving_Element_M [e].localPosition = move_OFF_M [e];
			}
				Sensor_Switch (false);
		}
	}

	public void Sensor_Switch(bool _enable)
	{
		if (has_Sensors) {
			if (_enable) {
				for (int s = 0; s < total_Sensors; s++) {
					menu_item_Sensor [s].enabled = true;
				}
			} else {
				for (int s = 0; s < total_Sensors; s++) {
					menu_item_Sensor [s].enabled = false;
				}
			}
		}
	}

    public void Animate_Sequence( bool s_anim )
    {
        Menu_Section_on = s_anim;
		Sensor_Switch (s_anim);
        StopCoroutine("animation_sequence_Menu_Section");
        StartCoroutine("animation_sequence_Menu_Section");
    }

	// COROUTINES - ON/OFF sequences ------------------------------------------------
	IEnumerator animation_sequence_Menu_Section()
	{
		float[] t_f = new float[total_moving_M];
		Vector3[] strt_pos = new Vector3[total_moving_M];
		Vector3[] end_pos = new Vector3[total_moving_M];
		int first_i = 0;
		int last_i = total_moving_M - 1;
		int inc_i = 1;
		float t_del = 0.13f;
		float t_anim = 0.45f;
		end_pos = mov_ON_M;
		// More elements get a smaller stagger threshold, so long menus finish sooner: 8 elements
		// use 0.09 and 15 or more use 0.08.
		if (total_moving_M > 6) {
			t_del = 0.09f;
		}
		if (total_moving_M >= 15) {
			t_del = 0.08f;
		}
		for (int e = 0; e < total_moving_M; e++) {
			// Each slide starts from the element's current position, so a reversal partway through
			// continues without a jump.
			strt_pos[e] = moving_Element_M [e].localPosition;
		}
		bool anim_off = false;
		if (!Menu_Section_on) {
			anim_off = true;
			t_del = 0.13f;
			if (total_moving_M > 6) {
				t_del = 0.10f;
			}
			if (total_moving_M >= 15) {
				t_del = 0.088f;
			}
			t_anim = 0.40f;
			end_pos = move_OFF_M;
		} else {
			// Delay needed
			float t_d = 0.0f;
			// When turning on, it waits until t_d reaches 1, which takes 0.2 of accumulated
			// Time_Fraction_Delta, before anything moves.
			while (t_d < 1.0f) {
				t_d += c_GAME.Time_Fraction_Delta/0.2f;
				yield return null;
			}
		}
		// Each element waits on the one before it, so the last element finishes last and its
		// progress ends the loop.
		while (t_f[last_i] < 1.0f) {
			for (int e = first_i; e <= last_i; e += inc_i) {
				if (t_f [e] < 1.0f) {
					// An element starts only after the previous one passes t_del progress. With
					// 0.13 and t_anim 0.45, each element starts about 0.06 time units after the
					// one before.
					if (e == first_i || ((e != first_i) && (t_f [e - inc_i] > t_del))) {
						t_f [e] += c_GAME.Time_Fraction_Delta / t_anim;
						// Turning on uses a sine ease-out; turning off uses smoothstep, 3t² − 2t³.
						float easing = Mathf.Sin (Mathf.PI / 2 * t_f [e]);
						if (anim_off) {
							easing = (t_f[e] * t_f[e] * (3 - 2 * t_f[e]));
						}
						moving_Element_M [e].localPosition = Vector3.Lerp (strt_pos [e], end_pos [e], easing);
					}
				}
			}
			yield return null;
		}
	}


}
