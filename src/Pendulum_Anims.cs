/*
 * Animates a pendulum-style game piece in and out: it scales a swivel and a ring, slides several
 * transforms in a staggered order, and grows or shrinks a special ring along with the first one.
 * For theme index 2 it also slides a shadow and a goals transform. Animate_Sequence sets the
 * target state, picks which of two rings is visible, and restarts the coroutine. Reset_Paddle
 * stops the coroutine and snaps everything to the off pose; the off sequence also calls it when it
 * ends. LateUpdate keeps four chain links spaced between the origin and the first moving element.
 * Awake needs an object named "Manager".
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pendulum_Anims : MonoBehaviour {

	private Manager_Game c_GAME;

	[Header("Game Element")]
	public Material material_G;
	/// <summary>
	/// Count of entries used from moving_Element_G, mov_ON_G and move_OFF_G. LateUpdate also reads
	/// element 0 and chain_element entries 0 to 3, so at least one element and four links are
	/// needed.
	/// </summary>
	public int total_moving_G;
	public Transform[] moving_Element_G;
	public Vector3[] mov_ON_G;
	public Vector3[] move_OFF_G;
	public Transform anim_Swiv;
	public Transform anim_Ring;
	public Transform[] chain_element;
	public Transform spec_ring;
	public Transform hecticube_shadow;
	public Transform hecticube_goals;
	public Transform normal_Ring;
	public Transform hecti_Ring;

	/// <summary>
	/// The target state, read by the coroutine only after its 0.1 s wait.
	/// </summary>
	private bool pendulum_active;
	private bool pendu_hit;
	private float Float_Sway;

	void Awake()
	{
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
	}

	void Start ()
    {
		Reset_Paddle ();
	}
	
	// BASIC TOOLS ---------------------------------------------------

    void LateUpdate()
    {
		// LateUpdate runs after this frame's coroutine step, so the links follow the element's new
		// position. For example, an element at (10, -5) puts the links at (2,-1), (4,-2), (6,-3)
		// and (8,-4).
		float __chain_y = moving_Element_G[0].localPosition.y;
        float __chain_x = moving_Element_G[0].localPosition.x;
        chain_element[0].localPosition = new Vector3(__chain_x * 0.2f, __chain_y * 0.2f , 0);
        chain_element[1].localPosition = new Vector3(__chain_x * 0.4f, __chain_y * 0.4f , 0);
        chain_element[2].localPosition = new Vector3(__chain_x * 0.6f, __chain_y * 0.6f , 0);
        chain_element[3].localPosition = new Vector3(__chain_x * 0.8f, __chain_y * 0.8f , 0);
    }

	public void Reset_Paddle( )
	{    
		StopCoroutine ("animation_sequence_Pendulum");
        // This off pose equals the values the off sequence animates toward: swivel at scale zero,
        // ring at 3×3×1, shadow at (5,5,0) and goals at (-10,0,0).
        anim_Swiv.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        anim_Ring.localScale = new Vector3(3.0f, 3.0f, 1.0f);
		for (int e = 0; e < total_moving_G; e++) {
			moving_Element_G [e].localPosition = move_OFF_G [e];
		}
        hecticube_shadow.localPosition = new Vector3(5.0f, 5.0f, 0.0f);
        hecticube_goals.localPosition = new Vector3(-10.0f, 0.0f, 0.0f);
	}

	public void Animate_Sequence(bool anim_On)
	{
		pendulum_active = anim_On;
        // The ring choice is applied on every call, before the animation restarts.
        if (c_GAME.This_Theme_Index == 2)   // HECTICUBE 
        {
            hecti_Ring.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            normal_Ring.localScale = Vector3.zero;
        }
        else
        {
            hecti_Ring.localScale = Vector3.zero;
            normal_Ring.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

		StopCoroutine ("animation_sequence_Pendulum");
		StartCoroutine ("animation_sequence_Pendulum");
	}

	// COROUTINES - ON/OFF sequences ------------------------------------------------
	IEnumerator animation_sequence_Pendulum()
	{
		float[] t_f = new float[total_moving_G];
		Vector3[] strt_pos = new Vector3[total_moving_G];
		Vector3[] end_pos = new Vector3[total_moving_G];
		int first_i = 0;
		int last_i = total_moving_G - 1;
		int inc_i = 1;
		float t_del = 0.25f;
		float t_anim = 0.45f;
		end_pos = mov_ON_G;

        // Start values are captured after this wait, so they reflect where things stand 0.1 s of
        // scaled time later.
        yield return new WaitForSeconds(0.1f);

		bool anim_off = false;
        // Scales are captured as they are now, so an interrupted run resumes scaling from where it
        // stopped.
        Vector3 cur_swiv = anim_Swiv.localScale;
        Vector3 cur_ring = anim_Ring.localScale;

		for (int e = 0; e < total_moving_G; e++) {
			strt_pos[e] = moving_Element_G [e].localPosition;
		}
		if (!pendulum_active) {
			anim_off = true;
			t_del = 0.15f;
			t_anim = 0.35f;
			end_pos = move_OFF_G;
		} else {
			// When turning on, an intro runs over 0.775 of accumulated Time_Delta before any
			// element slides. The swivel grows to 1 with smoothstep and the ring shrinks to 0 with
			// a sine ease; on theme 2 the shadow and goals also move to the origin.
			spec_ring.localScale = Vector3.zero;	// initialize and reset    

            float anim_on = 0.0f;
            while (anim_on < 1.0f)
            { 
                anim_on += c_GAME.Time_Delta / 0.775f;          // 1 - Elements are in position
				float ease= Mathf.Sin(Mathf.PI/2 * anim_on);
                float ease2 = (anim_on * anim_on * (3 - 2 * anim_on));

                anim_Swiv.localScale = Vector3.Lerp(cur_swiv, new Vector3(1.0f, 1.0f, 1.0f), ease2);
                anim_Ring.localScale = Vector3.Lerp(cur_ring, new Vector3(0.0f, 0.0f, 0.0f), ease);
                if (c_GAME.This_Theme_Index == 2)   // HECTICUBE 
		        {
                    hecticube_shadow.localPosition = Vector3.Lerp(new Vector3(5.0f, 5.0f, 0.0f), Vector3.zero, ease2);
                    hecticube_goals.localPosition = Vector3.Lerp(new Vector3(-10.0f, 0.0f, 0.0f), Vector3.zero, ease2);
		        }
                yield return null;

            }

		}

        // The on path ends when the last element reaches progress 1. The off path ends when the
        // outro that begins after the first element finishes has completed.
        bool done_loop = false;
        float anim_on2 = 0.0f;
        while (!done_loop)
        {
			for (int e = first_i; e <= last_i; e += inc_i) {
				if (t_f [e] < 1.0f) {
					// The stagger threshold is 0.25 when turning on and 0.15 when turning off.
					// With t_anim 0.45, the next element starts about 0.11 time units after the
					// previous one.
					if (e == first_i || ((e != first_i) && (t_f [e - inc_i] > t_del))) {
						t_f [e] += c_GAME.Time_Delta / t_anim;
						float easing = Mathf.Sin (Mathf.PI / 2 * t_f [e]);
						if (anim_off) {
							easing = (t_f[e] * t_f[e] * (3 - 2 * t_f[e]));
							// The special ring's scale follows the first element's easing: it
							// shrinks from 1 to 0 when turning off and grows from 0 to 1 when
							// turning on.
							if (e == first_i) { 
								spec_ring.localScale = Vector3.Lerp (new Vector3 (1.0f, 1.0f, 1.0f), new Vector3 (0.0f, 0.0f, 0.0f), easing);
							}
						} else {
							if (e == first_i) {
								spec_ring.localScale = Vector3.Lerp( new Vector3( 0.0f, 0.0f, 0.0f), new Vector3( 1.0f, 1.0f, 1.0f), easing);
							}
						}
						moving_Element_G [e].localPosition = Vector3.Lerp (strt_pos [e], end_pos [e], easing);
					}
				} else {
                    if (anim_off)
                    {
                        // The outro advances only in the first element's branch, so it gains one
                        // step per frame and runs while later elements may still be sliding. The
                        // loop can end before they reach 1.
                        if (e == first_i && t_f[e] >= 1.0f)
                        {
                            if (anim_on2 < 1.0f)
                            {
                                anim_on2 += c_GAME.Time_Delta / 0.775f;          // 1 - Elements are in position
                                float ease = Mathf.Sin(Mathf.PI / 2 * anim_on2);
                                float ease2 = (anim_on2 * anim_on2 * (3 - 2 * anim_on2));

                                anim_Swiv.localScale = Vector3.Lerp(cur_swiv, new Vector3(0.0f, 0.0f, 0.0f), ease);
                                anim_Ring.localScale = Vector3.Lerp(cur_ring, new Vector3(3.0f, 3.0f, 1.0f), ease2);
                                if (c_GAME.This_Theme_Index == 2)   // HECTICUBE 
                                {
                                    hecticube_shadow.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(5.0f, 5.0f, 0.0f), ease2);
                                    hecticube_goals.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(-10.0f, 0.0f, 0.0f), ease2);
                                }
                            }
                            else
                            {
                                done_loop = true;
                            }
                        }
                    }
                    else
                    {
                        if (e == last_i && t_f[e] >= 1.0f)
                        {
                            done_loop = true;
                        }
                    }
				}
			}
			yield return null;
		}

        // Reset_Paddle snaps every element to its exact off pose, including any element the outro
        // left unfinished.
        if (anim_off)
        {
            Reset_Paddle();
        }
        else
        {
            StopCoroutine("animation_sequence_Pendulum");
        }
	}


}
