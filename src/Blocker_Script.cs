using UnityEngine;
using System.Collections;

/// <summary>
/// One blocker of Reflex mode. Ball_Phys measures its distance to blocker_pos and reports the side
/// it struck; the blocker scales in and out with the match and bumps away from a hit.
/// </summary>
public class Blocker_Script : MonoBehaviour {

	private Manager_Game c_GAME;

	public Transform blocker_Shadow;
	public Transform anim_Blocker;
	public Vector3 blocker_pos;

	private bool blocker_on;
	private Vector3 bump_dir;

	void Awake() {
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
		anim_Blocker.localScale = Vector3.zero;
	}

	void Update() {
		blocker_pos = transform.position;
	}

	public void Blocker_Show(bool opt) {
		blocker_on = opt;
		StopCoroutine("Anim_Show_Blocker");
		StartCoroutine("Anim_Show_Blocker");
	}

	/// <summary>
	/// side: 1 the ball was above, 2 below, 3 on the left, 4 on the right. The look moves away from
	/// that side and back.
	/// </summary>
	public void Blocker_Hit(int side) {
		if (side == 1) {
			bump_dir = new Vector3(0f, -1f, 0f);
		} else if (side == 2) {
			bump_dir = new Vector3(0f, 1f, 0f);
		} else if (side == 3) {
			bump_dir = new Vector3(1f, 0f, 0f);
		} else {
			bump_dir = new Vector3(-1f, 0f, 0f);
		}
		StopCoroutine("Anim_Hit_Blocker");
		StartCoroutine("Anim_Hit_Blocker");
	}

	IEnumerator Anim_Show_Blocker() {
		Vector3 cur_scl = anim_Blocker.localScale;
		Vector3 end_scl = Vector3.zero;
		if (blocker_on) {
			end_scl = new Vector3(1f, 1f, 1f);
		}
		float a_f = 0f;
		while (a_f < 1f) {
			a_f += c_GAME.Time_Delta / .45f;
			float easing = a_f * a_f * (3f - 2f * a_f);
			anim_Blocker.localScale = Vector3.Lerp(cur_scl, end_scl, easing);
			yield return null;
		}
	}

	IEnumerator Anim_Hit_Blocker() {
		float a_f = 0f;
		while (a_f < 1f) {
			a_f += c_GAME.Time_Delta / .3f;
			float easing = Mathf.Sin(Mathf.PI * a_f);
			anim_Blocker.localPosition = Vector3.Lerp(Vector3.zero, bump_dir * .15f, easing);
			yield return null;
		}
		anim_Blocker.localPosition = Vector3.zero;
	}
}
