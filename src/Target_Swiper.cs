/*
 * Slides menu elements from their off to their on positions in a staggered coroutine and keeps the
 * manager's target text in step with the stored score for the current score index. Start parks
 * every element off through Reset_All.
 */
using UnityEngine;
using System.Collections;

public class Target_Swiper : MonoBehaviour {
	
	Manager_Game c_GAME;
	
	[Header("Menu Element")]
	public int total_moving_M;
	public Transform[] moving_Element_M;
	public Vector3[] mov_ON_M;
	public Vector3[] move_OFF_M;
	
	bool Menu_Section_on;
	
	void Awake() {
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
	}

	void Start () {
		Reset_All();
    }
	
	public void Reset_All() {
		for(int i = 0; i < total_moving_M; ++i) {
			moving_Element_M[i].localPosition = move_OFF_M[i];
		}
	}
	
	public void Animate_Sequence(bool s_anim) {
		// Target text rule: a score_index of 10 or more, or a stored value of 0 or less, shows
		// "-". Values 1 to 9 are zero-padded, so 4 gives "04", and larger values print as they
		// are.
		if (c_GAME.score_index >= 10) { c_GAME.GS_Target_Display.text = "-";}
		else if (c_GAME.hs_list[c_GAME.score_index] < 10) {
			if (c_GAME.hs_list[c_GAME.score_index] > 0) {
				c_GAME.GS_Target_Display.text = "0" + c_GAME.hs_list[c_GAME.score_index]; 
			}
			else {
				c_GAME.GS_Target_Display.text = "-";
			}
		}
		else { c_GAME.GS_Target_Display.text = string.Empty + c_GAME.hs_list[c_GAME.score_index]; }
		if (s_anim) {
			StopCoroutine("animation_sequence_Menu_Section");
			StartCoroutine("animation_sequence_Menu_Section");
		}

	}
	
	/// <summary>
	/// Each run starts from the off positions rather than the current ones, so a restart snaps the
	/// elements back first. Each element takes 0.65 s of Time_Delta, and the next one begins once
	/// the previous one is past 0.1.
	/// </summary>
	IEnumerator animation_sequence_Menu_Section() {
		float[] t_f = new float[total_moving_M];
		Vector3[] strt_pos = new Vector3[total_moving_M];
		Vector3[] end_pos = new Vector3[total_moving_M];
		
		int first_i = 0;
		int last_i = total_moving_M-1;
		int inc_i = 1;
		float t_del = 0.1f;
		float t_anim = 0.65f;
		end_pos = mov_ON_M;
		strt_pos = move_OFF_M;
		bool flip = false;
		while (t_f[last_i] < 1.0f) {
			for(int i = first_i; i <= last_i; i += inc_i) {
				if (t_f[i] < 1.0f) {
					if (i == first_i || (i != first_i && t_f[i-inc_i] > t_del) ) {
						t_f[i] += c_GAME.Time_Delta/t_anim;
						float easing = Mathf.Sin(90f * Mathf.Deg2Rad * t_f[i]);

						if(i == first_i && !flip) {
							// The text is rewritten once per run, when the first element reaches x
							// 0, using the same rule as Animate_Sequence.
							if(moving_Element_M[i].localPosition.x >= 0) {
								flip = true;
								if (c_GAME.score_index >= 10) { c_GAME.GS_Target_Display.text = "-";}
								else if (c_GAME.hs_list[c_GAME.score_index] < 10) {
									if (c_GAME.hs_list[c_GAME.score_index] > 0) {
										c_GAME.GS_Target_Display.text = "0" + c_GAME.hs_list[c_GAME.score_index]; 
									}
									else {
										c_GAME.GS_Target_Display.text = "-";
									}
								}
								else { c_GAME.GS_Target_Display.text = string.Empty + c_GAME.hs_list[c_GAME.score_index]; }
							}
						}
						moving_Element_M[i].localPosition = Vector3.Lerp(strt_pos[i], end_pos[i], easing);
					}
				}
			}
			yield return null;
		}
		yield break;
	}
}
