/*
 * Checks rules under the menus: the score code of TRIGS_LAW, the ten-entry local board and a match
 * that beats the whole board. Board entries are set directly through Set_Game_Score, and a restart
 * reloads them from the saved preferences.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Rule_Tests : Game_Test {

	[Fact]
	public void Score_encoding_round_trips_and_keeps_clear_of_the_board_markers() {
		Start();
		TRIGS_LAW law = game.GetComponent<TRIGS_LAW>();
		foreach (int score in new[] { 0, 5, 1234, 2097151 }) {
			string code = law.val_en(score);
			Assert.Equal(21, code.Length);
			// Every code is 21 characters long and holds none of < ~ > or ", which the board text
			// uses as markers.
			Assert.DoesNotContain(code, c => "<~>\"".Contains(c));
			Assert.Equal(score, law.val_de(code));
		}
		// 2097151 is 2^21 - 1, and 1 << 21 decodes to it.
		Assert.Equal(2097151, law.val_de(law.val_en(1 << 21)));
	}

	[Fact]
	public void Local_board_keeps_the_ten_best_across_a_restart() {
		Start();
		for (int s = 1; s <= 11; s++) {
			game.scoreList_ANIM.Set_Game_Score("P" + s, s);
		}
		// After eleven scores the lowest, 1, is dropped, leaving 2 to 11 in ascending order.
		Assert.Equal(Enumerable.Range(2, 10), game.scoreList_ANIM.High_Scores_N);
		Player.Step();
		Start();
		Assert.Equal(Enumerable.Range(2, 10), game.scoreList_ANIM.High_Scores_N);
		// After the restart the board is the same, and the pass mark is 2, the lowest score kept.
		Assert.Equal(2, game.scoreList_ANIM.Pass_Mark_N);
		Assert.Contains("P11 ..... 11 | P10 ..... 10", Run("tap m_scores\nwait 2\nshow"));
	}

	[Fact]
	public void A_match_past_the_whole_board_ends_on_the_top_sound() {
		Start();
		for (int s = 1; s <= 10; s++) {
			game.scoreList_ANIM.Set_Game_Score("P" + s, s);
		}
		Play();
		Score(21);
		// 21 points beats the whole board of 1 to 10, so the target shows -.
		Assert.Equal("-", game.GS_Target_Display.text);
		Assert.Equal(1.5f, game.GS_Swipe.moving_Element_M[0].localPosition.x, 1);
		Lose();
		AudioSource[] sounds = game.c_AUDIO.gameObject.GetComponentsInChildren<AudioSource>();
		// The child source at 1 + 7 plays and the one at 1 + 9 does not.
		Assert.True(sounds[1 + 7].isPlaying);
		Assert.False(sounds[1 + 9].isPlaying);
		Assert.Equal(21, game.scoreList_ANIM.High_Scores_N[9]);
	}
}
