using UnityEngine;
using System.Collections;

/// <summary>
/// The enhanced background of a theme: Badge_Reveal's items, which start at their start poses and
/// which should_animate eases, one after another, to their end poses (true) and back (false).
/// </summary>
public class Enhanced_Theme : Badge_Reveal {

	/// <summary>
	/// Puts every item at its end pose at once.
	/// </summary>
	public void Instant_Shift() {
		StopCoroutine("anim_elements");
		for(int o = 0; o < total_items; o++) {
			if(i_Scale[o]) {
				i_Trans[o].localScale = i_End_Scl[o];
			}
			if(i_Rotate[o]) {
				i_Trans[o].localEulerAngles = i_End_Rot[o];
			}
			if(i_Move[o]) {
				i_Trans[o].localPosition = i_End_Mve[o];
			}
		}
	}
}
