/*
 * Animates a list of transforms between start and end poses set in the inspector, and each item
 * starts once its predecessor's progress passes a threshold. should_animate restarts the
 * anim_elements coroutine toward the end poses, after anim_Delay_Time, or back toward the start
 * poses, in both cases beginning from the current pose. Reset_All snaps the items to their start
 * poses when anim_eligable is set. Show_Badge only toggles the scale of the locked and unlocked
 * groups.
 */
using UnityEngine;
using System.Collections;

public class Badge_Reveal : MonoBehaviour {
	private Manager_Game c_GAME;
	public Sprite badge_s;
	public SpriteRenderer sprite_R;
	public Transform badge_locked;
	public Transform badge_unlocked;

	public bool anim_eligable;
	public float anim_Delay_Time;
	public float anim_Trans_Time;

	public int total_items;
	public Transform[] i_Trans;
	
	public bool[] i_Scale;
	public bool[] i_Rotate;
	public bool[] i_Move;

	/// <summary>
	/// Item o starts once the progress of item o-1 exceeds this value; entry 0 is never read.
	/// </summary>
	public float[] i_Delay_val;
	
	public Vector3[] i_Start_Rot;
	public Vector3[] i_End_Rot;
	public Vector3[] i_Start_Scl;
	public Vector3[] i_End_Scl;
	public Vector3[] i_Start_Mve;
	public Vector3[] i_End_Mve;
	
	private bool anim_on;
	
    void Start() {
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
		
		sprite_R.sprite = null;
		Reset_All();
    }
    
    public void Reset_All() {
		if(anim_eligable) {
			for(int o = 0; o < total_items; o++) {
				if(i_Scale[o]) {
					i_Trans[o].localScale = i_Start_Scl[o];
				}
				if(i_Rotate[o]) {
					i_Trans[o].localEulerAngles =  i_Start_Rot [o];
				}
				if(i_Move[o]) {
					i_Trans[o].localPosition =  i_Start_Mve [o];
				}
			}
		}
    }

	public void Show_Badge ( bool shw ) {
		if( shw ) {
			badge_unlocked.localScale =  new Vector3( 1f, 1f, 1f );
		}
		else {
			// Hiding also restores the locked group, while showing leaves its scale unchanged.
			badge_unlocked.localScale =  Vector3.zero;
			badge_locked.localScale =  new Vector3( 1f, 1f, 1f );
		}

	}

    public void should_animate ( bool shd ) {
    	StopCoroutine( "anim_elements");
    	anim_on = shd;
    	StartCoroutine( "anim_elements");
    	
    }
    
    IEnumerator anim_elements () {
    	// Per-item progress from 0 to 1, held at 1 on the last step. total_items must be at least 1
    	// for the loop check.
    	float[] a_f = new float[total_items];
    	
		Vector3[] c_rot = new Vector3[total_items];
		Vector3[] c_mve = new Vector3[total_items];
		Vector3[] c_scl = new Vector3[total_items];
		
		Vector3[] f_rot = new Vector3[total_items];
		Vector3[] f_mve = new Vector3[total_items];
		Vector3[] f_scl = new Vector3[total_items];
		
		for(int o = 0; o < total_items; o++) {
			c_rot[o] = i_Trans[o].localEulerAngles;
			c_mve[o] = i_Trans[o].localPosition;
			c_scl[o] = i_Trans[o].localScale;
		}

		if(anim_on) {
			f_rot = i_End_Rot;
			f_mve = i_End_Mve;
			f_scl = i_End_Scl;

    		yield return new WaitForSeconds (anim_Delay_Time);

		}

		else {
			f_rot = i_Start_Rot;
			f_mve = i_Start_Mve;
			f_scl = i_Start_Scl;

		}
		
		// All items advance at the same rate and each starts after its predecessor, so the last
		// item finishes last and ends the loop.
		while( a_f [(total_items - 1)] < 1f) {
			for(int o = 0; o < total_items; o++) {
				if(a_f [o] < 1f) {
					if(o == 0 || (o > 0 && a_f [(o - 1)] > i_Delay_val[o] )) {
						// With anim_Trans_Time 0.5 and Time_Delta 0.02, progress grows by 0.04 per
						// frame and reaches 1 in 25 frames.
						a_f [o] += c_GAME.Time_Delta / anim_Trans_Time;
						if (a_f [o] > 1f) { a_f [o] = 1f; }
						
						// Smoothstep when moving toward the end poses: progress 0.5 gives
						// 0.5·0.5·(3-1) = 0.5. Returning uses a sine ease-out instead, where 0.5
						// gives about 0.71.
						float easing = a_f [o] * a_f [o] * (3f - 2f * a_f [o]);
						if(!anim_on) {
							easing = Mathf.Sin(a_f [o] * Mathf.PI/2f );
						}

						if(i_Move[o]) {
							// Progress is held at 1, so the last step lands exactly on the end
							// values.
							i_Trans[o].localPosition = Vector3.Lerp (c_mve [o], f_mve [o], easing );
						}
						if(i_Rotate[o]) {
							// Angles are lerped per component, so going from 350 to 10 turns back
							// 340 degrees rather than forward 20.
							i_Trans[o].localEulerAngles = Vector3.Lerp (c_rot [o], f_rot [o], easing );
						}
						if(i_Scale[o]) {
							i_Trans[o].localScale = Vector3.Lerp (c_scl [o], f_scl [o], easing );
						}
					}
				}
			}
			
			yield return null;
		}
    }
}
