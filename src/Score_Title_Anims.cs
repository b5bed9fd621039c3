/*
 * Slides the menu title elements and the game HUD elements between their on and off positions in
 * staggered per-frame coroutines, and shrinks or grows the score transform alongside them.
 * Animate_Sequence stores the to-game and from-board flags that both coroutines read, stops both
 * by name, and restarts whichever ones were asked for. The coroutines chain into each other:
 * hiding the title starts the HUD run, and hiding the HUD restarts the title. The HUD run also
 * swaps score colours, toggles ads and hands control to the manager's menus or counter.
 */
using UnityEngine;
using System.Collections;

public class Score_Title_Anims : MonoBehaviour {

	Manager_Game c_GAME;
	
	/// <summary>
	/// Stays true until the first title run completes; while it is true, showing the title also
	/// grows the score.
	/// </summary>
	bool first_load = true;
	
	[Header("Menu Element")]
	public Material material_M;
	/// <summary>
	/// The four M arrays are read in parallel up to this count, which must be at least 1 because
	/// the coroutines index t_f[total-1].
	/// </summary>
	public int total_moving_M;
	public Transform[] moving_Element_M;
	public Vector3[] mov_ON_M;
	public Vector3[] move_OFF_M;

	[Header("Game Element")]
	public Material material_G;
	public int total_moving_G;
	public Transform[] moving_Element_G;
	public Vector3[] mov_ON_G;
	public Vector3[] move_OFF_G;

	[Header("Misc")]
	public Material score_mat;
	public Transform score_trans;

	Transform this_Tran;

	bool animate_game;
	bool animate_title;
	bool title_on;
	bool is_game_call;
	bool is_board_call;

	void Awake() {
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
		this_Tran = transform;
	}

	/// <summary>
	/// Parks every element at its off position, hides the score at zero scale in the menu colour,
	/// and puts the root at the y 1.5 rest height that a HUD hide returns to.
	/// </summary>
	void Start () {
		for(int i = 0; i < total_moving_G; ++i) {
			moving_Element_G[i].localPosition = move_OFF_G[i];
		}
		for(int i = 0; i < total_moving_M; ++i) {
			moving_Element_M[i].localPosition = move_OFF_M[i];
		}
		score_trans.localScale = Vector3.zero;
		score_trans.localPosition = Vector3.zero;

		score_mat.color = material_M.color;

		this_Tran.localPosition = new Vector3 (0f, 1.5f, 0f);
	}

	public void Animate_Sequence(bool anim_Title, bool anim_Game, bool togame, bool fromboard) {
		is_game_call = togame;
		is_board_call = fromboard;
		c_GAME.GS_Swipe.Reset_All ();
		StopCoroutine("animation_sequence_TITLE");
		StopCoroutine("animation_sequence_GAMEHUD");
		if(anim_Title) {
			StartCoroutine("animation_sequence_TITLE");
		}
		if(anim_Game) {
			StartCoroutine("animation_sequence_GAMEHUD");
		}
	}

	/// <summary>
	/// Each element's progress runs from 0 to 1 over t_anim seconds of the manager's Time_Delta,
	/// and element i starts only once element i-1 is past t_del. With 0.45 and 0.13, each element
	/// starts about 0.06 s after the previous one; the run ends when the last element reaches 1.
	/// </summary>
	IEnumerator animation_sequence_TITLE() {
		float[] t_f = new float[total_moving_M];
		Vector3[] strt_pos = new Vector3[total_moving_M];
		Vector3[] end_pos = new Vector3[total_moving_M];

		int first_i = 0;
		int last_i = total_moving_M-1;
		int inc_i = 1;
		float t_del = 0.13f;
		float t_anim = 0.45f;
		end_pos = mov_ON_M;
		for(int i = 0; i < total_moving_M; ++i) {
			strt_pos[i] = moving_Element_M[i].localPosition;
		}
		bool anim_off = false;
		// A visible title, or any to-game call, turns the run into a slide off with smoothstep
		// easing; otherwise the title slides on with sine ease-out.
		if (title_on || is_game_call) {
			title_on = false;
			anim_off = true;
			t_del = 0.13f;
			t_anim = 0.4f;
			end_pos = move_OFF_M;
		}
		bool flip = false;
		while (t_f[last_i] < 1.0f) {
			for(int i = first_i; i <= last_i; i += inc_i) {
				if (t_f[i] < 1.0f) {
					if (i == first_i || (i != first_i && t_f[i-inc_i] > t_del) ) {
						t_f[i] += c_GAME.Time_Delta/t_anim; if (t_f[i] > 1f) { t_f[i] = 1f; }
						float easing = Mathf.Sin(90f * Mathf.Deg2Rad * t_f[i]);
						if (anim_off) { 
							easing = t_f[i] * t_f[i] * (3f - 2f * t_f[i]);

							if (i == first_i && is_board_call) {
								// Doubled progress makes the score hit zero when the first element
								// is halfway. At t 0.3, t_f2 is 0.6 and sin(54°) is 0.81, which
								// leaves a scale of 0.19.
								float t_f2 = t_f[i]*2f; if (t_f2 > 1f) { t_f2 = 1f; }
								float easing2 = Mathf.Sin(90f * Mathf.Deg2Rad * t_f2);
								score_trans.localScale = Vector3.Lerp(new Vector3(1f,1f,1f), Vector3.zero, easing2);
							}
						}
						else if ( (i == last_i && is_board_call && !anim_off) || (first_load && i == last_i) ) {
							float t_f2 = t_f[i]*2f; if (t_f2 > 1f) { t_f2 = 1f; }
							float easing2 = Mathf.Sin(90f * Mathf.Deg2Rad * t_f2);
							score_trans.localScale = Vector3.Lerp(Vector3.zero, new Vector3(1f,1f,1f), easing2);
						}

						moving_Element_M[i].localPosition = Vector3.Lerp(strt_pos[i], end_pos[i], easing);

						// Once the last element is 15% through its slide off, the HUD run starts;
						// flip limits this to one start per run.
						if (is_game_call && i == last_i && t_f[i] > 0.15f && !flip && anim_off && is_game_call) {
							flip = true;
							StartCoroutine("animation_sequence_GAMEHUD");
						}
					}
				}
			}
			yield return null;
		}
		first_load = false;
		if (!anim_off) {
			title_on = true;
		}
		StopCoroutine("animation_sequence_TITLE");
		yield break;
	}

	/// <summary>
	/// When hiding, t_f stays in sequence order but maps to element last_i - i, so the last HUD
	/// element leaves first. A hide waits 0.65 s and eases the root back to y 1.5 before the
	/// elements move; a show eases the root to y 4.69 after the elements finish.
	/// </summary>
	IEnumerator animation_sequence_GAMEHUD() {
		float[] t_f = new float[total_moving_G];
		Vector3[] strt_pos = new Vector3[total_moving_G];
		Vector3[] end_pos = new Vector3[total_moving_G];

		int first_i = 0;
		int last_i = total_moving_G-1;
		int inc_i = 1;
		float t_del = 0.35f;
		float t_anim = 0.4f;
		end_pos = mov_ON_G;
		Vector3 cur_p = this_Tran.localPosition;
		for(int i = 0; i < total_moving_G; ++i) {
			strt_pos[i] = moving_Element_G[i].localPosition;
		}

		bool anim_off = false;
		if (!is_game_call) {
			anim_off = true;
			t_del = 0.25f;
			t_anim = 0.4f;
			end_pos = move_OFF_G;
			yield return new WaitForSeconds(0.65f);
		}
		bool flip = false;
		bool type_col_flip = false;


		if (anim_off) {
			float a_f = 0f;
			while (a_f < 1f) {
				a_f += c_GAME.Time_Delta/0.4f; if (a_f > 1f) { a_f = 1f; }
				float easing = a_f * a_f * (3f - 2f * a_f);
				this_Tran.localPosition = Vector3.Lerp(cur_p, new Vector3(0f, 1.5f, 0f), easing);
				yield return null;
			}
		}
		else {
			// Ads change only while is_activated is false: showing the HUD switches the ad state
			// off, and a hide switches it back on after the run.
			if (!c_GAME.is_activated) {
				c_GAME.ios_Ads.ad_state(false);
			}
		}

		while (t_f[last_i] < 1.0f) {
			for(int i = first_i; i <= last_i; i += inc_i) {
				if (t_f[i] < 1.0f) {
					if (i == first_i || (i != first_i && t_f[i-inc_i] > t_del) ) {
						t_f[i] += c_GAME.Time_Delta/t_anim; if (t_f[i] > 1f) { t_f[i] = 1f; }
						float easing = Mathf.Sin(90f * Mathf.Deg2Rad * t_f[i]);	
						int ele_i = i;
						if(anim_off) { 
							easing = t_f[i] * t_f[i] * (3f - 2f * t_f[i]);
							ele_i = last_i-i; 
						}

						moving_Element_G[ele_i].localPosition = Vector3.Lerp(strt_pos[ele_i], end_pos[ele_i], easing);

						// At 35% through the last slide of a hide, if the title is not already on,
						// the title slides back and music resumes. Then either the main menu is
						// shown, or menu 8 is turned off and menu 6 is shown, depending on
						// Match_Quit.
						if (i == last_i && t_f[i] > 0.35f && !flip && anim_off && !title_on) {
							flip = true;		
							StartCoroutine("animation_sequence_TITLE");

							c_GAME.c_AUDIO.stop_music_duing_game(false);

							if (c_GAME.Match_Quit) {
								c_GAME.Menu_Section_Index_Current = c_GAME.main_menu_index;
								c_GAME._menu_ANIM[c_GAME.main_menu_index].Animate_Sequence(true);
							}
							else {
								c_GAME._menu_ANIM[8].Animate_Sequence(false);//Off
								c_GAME.Menu_Section_Index_Current = 6;//to_target
								c_GAME._menu_ANIM[6].Animate_Sequence(true);
							}
						}
						else if (i == last_i && t_f[i] > 0.35f && !flip && !anim_off) {
							flip = true;		
							c_GAME.cnt_ANIM.Start_Counter();
						}

						float p_x = moving_Element_G[ele_i].localPosition.x;
						// HUD element 2 crossing the x band from -0.5 to 0.5 swaps the score
						// styling once per run.
						if (ele_i == 2 && p_x > -0.5f && p_x < 0.5f && !type_col_flip) {
							type_col_flip = true;
							if (anim_off) { 
								score_mat.color = material_M.color;
								c_GAME.GS_Display.fontSize = 140;
							}
							else { 
								score_mat.color = material_G.color;
								c_GAME.GS_Display.text = "00";
								// A stored value of 0 shows "-", values below 10 are zero-padded
								// (7 gives "07"), and larger ones print as they are.
								if (c_GAME.hs_list[c_GAME.score_index] == 0) {
									c_GAME.GS_Target_Display.text = "-";
								}
								else if (c_GAME.hs_list[c_GAME.score_index] < 10) {
									c_GAME.GS_Target_Display.text = "0" + c_GAME.hs_list[c_GAME.score_index]; 
								}
								else {
									c_GAME.GS_Target_Display.text = string.Empty + c_GAME.hs_list[c_GAME.score_index]; 
								}

								c_GAME.GS_Display.fontSize = 120;
							}
						}
					}
				}
			}
			yield return null;
		}
		if (!anim_off) {
			float a_f = 0f;
			while (a_f < 1f) {
				a_f += c_GAME.Time_Delta/0.35f; if (a_f > 1f) { a_f = 1f; }
				float easing = Mathf.Sin(90f * Mathf.Deg2Rad * a_f);
				this_Tran.localPosition = Vector3.Lerp(cur_p, new Vector3(0f, 4.69f, 0f), easing);
				yield return null;
			}
		}
		else {
			if (!c_GAME.is_activated) {
				c_GAME.ios_Ads.ad_state(true);
			}
		}

		StopCoroutine("animation_sequence_GAMEHUD");
		yield break;
	}

	public void Instant_Game_Hud_Text_Colour() {
		score_mat.color = material_G.color;
    }

}
