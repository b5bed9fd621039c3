using UnityEngine;
using System.Collections;

/// <summary>
/// Counts 3, 2, 1 once the in-game HUD is in, then starts the match: the game, the pendulum, the
/// tutorial and the ball (or, by mode, the blockers and both balls).
/// </summary>
public class Countdown_Script : MonoBehaviour {

	private Manager_Game c_GAME;

	public TextMesh cnt_Display;

	void Awake() {
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
	}

	/// <summary>
	/// A second call while a count runs restarts the count.
	/// </summary>
	public void Start_Counter() {
		StopCoroutine("count_sequence");
		StartCoroutine("count_sequence");
	}

	IEnumerator count_sequence() {
		Transform cnt_trans = cnt_Display.transform;

		for (int n = 3; n > 0; n--) {
			cnt_Display.text = string.Empty + n;

			float c_f = 0f;
			while (c_f < 1f) {
				c_f += c_GAME.Time_Delta / .6f;
				float easing = Mathf.Sin(90f * Mathf.Deg2Rad * c_f);
				cnt_trans.localScale = Vector3.Lerp(new Vector3(1.5f, 1.5f, 1f), new Vector3(1f, 1f, 1f), easing);
				yield return null;
			}
		}
		cnt_Display.text = string.Empty;

		c_GAME.Start_Game();
		c_GAME._ThePend_class.Animate_Sequence(true);
		c_GAME.Show_Tut();

		if (c_GAME.PROFESSIONAL_Mode) {
			for (int i = 0; i < c_GAME._TheTarget_total; i++) {
				c_GAME._Blocker_Class[i].Blocker_Show(true);
			}
			c_GAME._TheBall_class[0].Drop_Bomb(new Vector3(0f, 2f, 0f));
		} else if (c_GAME.DOUBLES_Mode) {
			// The ball with DOUBLES_BALL_ID 0 places both, so it drops last.
			for (int id = 1; id >= 0; id--) {
				for (int i = 0; i < c_GAME._TheBall_total; i++) {
					if (c_GAME._TheBall_class[i].DOUBLES_BALL_ID == id) {
						c_GAME._TheBall_class[i].Drop_Bomb(Vector3.zero);
					}
				}
			}
		} else {
			c_GAME._TheBall_class[0].Drop_Bomb(new Vector3(Random.Range(-2f, 2f), 2f, 0f));
		}
	}
}
