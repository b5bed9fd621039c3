/*
 * Plays matches end to end through the command loop. Each test boots the game scene on its own
 * preferences file and drives the menus with tap and wait commands. Score and Lose move the ball
 * directly to force points and lost balls. Assertions read both the printed show output and fields
 * of the live Manager_Game and Ball_Phys objects. The PRO and DOUBLES matches set the store to
 * paid before Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class Match_Tests : Game_Test {

	[Fact]
	public void Boot_asks_the_name_once_then_greets_it() {
		// Loads the scene directly rather than through Start, so the name prompt can be checked
		// step by step.
		Game_Scene.Load(7);
		Assert.Contains("Player Name", Run("wait 5\nshow"));
		Assert.Contains("texts: Ann", Run("type Ann!\nshow"));
		// The player hides the keyboard without enter: the name typed so far is kept.
		Player.keyboard.active = false;
		string menu = Run("wait 2\nshow");
		Assert.Contains("menus on screen: 0", menu);
		Assert.Contains("banner shown, music on", menu);
		Assert.Equal(Game_Scene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		// The preferences file now exists, so Start only waits. No keyboard opens, which the typed
		// Bob then confirms.
		Start();
		Assert.Contains("No keyboard is open.", Run("type Bob"));
		// The saved name reads exactly Ann although Ann! was typed, so the exclamation mark is not
		// kept.
		Assert.Equal("Ann", game.User_Name_Default_Display.text);
	}

	[Fact]
	public void A_cancelled_or_overlong_name_gives_Player() {
		Game_Scene.Load(7);
		// With 21 letters typed, the entry display stays on its Player Name placeholder.
		Run("wait 5\ntype abcdefghijklmnopqrstu");
		Assert.Equal("Player Name", game.User_Name_Entery_Display.text);
		Run("cancel\nwait 2");
		Assert.Equal("Player", game.User_Name_Default_Display.text);

		// m_new starts a match under a new name. Hiding the keyboard keeps Bob, as it did with the
		// first name.
		Run("tap m_play\nwait 1\ntap m_new\nwait 1\ntype Bob");
		Player.keyboard.active = false;
		Run("wait 5");
		Assert.Equal("Bob", game.User_Name_Default_Display.text);
		Score(1);
		Lose();
		// A new name cancelled plays as Player and keeps the saved name.
		Run("wait 3\ntap m_back\nwait 2\ntap m_play\nwait 1\ntap m_new\nwait 1\ncancel\nwait 5");
		Score(2);
		Lose();
		Run("wait 3");
		// data_1 still holds Bob after the cancelled round. The board lists the cancelled round's
		// 2 under Player, ahead of Bob's 1.
		Assert.Equal("Bob", PlayerPrefs.GetString("data_1"));
		Assert.Contains("Player ..... 02 | Bob ..... 01", Run("tap m_back\nwait 2\ntap m_scores\nwait 2\nshow"));
	}

	[Fact]
	public void Pendulum_match_counts_in_scores_and_ends_on_a_lost_ball() {
		Start();
		// Three shows 0.6 s apart catch the count at 3, 2 and 1.
		string count = Run("tap m_play\nwait 1\ntap m_default\nwait 1\nshow\nwait 0.6\nshow\nwait 0.6\nshow");
		Assert.Contains("| 3", count);
		Assert.Contains("| 2", count);
		Assert.Contains("| 1", count);
		Run("wait 1.2");
		Assert.Equal(1f, ball.anim_Ball.localScale.x, 2);
		Assert.InRange(ball.transform.position.y, -10f, 2f);
		Run("wait 1");
		Assert.True(ball.paddle_trans.position.y > -4f, "the pendulum came in");

		float side = ball.paddle_trans.position.x;
		// A tap moves the paddle to the mirrored side, its x becoming the negative of the old one
		// to one decimal.
		Run("tap\nwait 0.5");
		Assert.Equal(-side, ball.paddle_trans.position.x, 1);
		Score(2);
		Assert.Equal("02", game.GS_Display.text);

		Lose();
		Run("wait 3");
		Assert.Contains("menus on screen: 6", Show());
		Assert.Equal(2, game.scoreList_ANIM.High_Scores_N[0]);
		// val_de turns the stored data_10 back into the best score, 2.
		Assert.Equal(2, game.GetComponent<TRIGS_LAW>().val_de(PlayerPrefs.GetString("data_10")));
	}

	[Fact]
	public void Under_the_pass_mark_a_lost_ball_resets_the_score_and_a_new_one_drops() {
		Start();
		Play();
		Score(3);
		Lose();
		// After a match finished on 3, the retried match shows 03 as its target.
		Run("wait 3\ntap m_retry\nwait 5");
		Assert.Equal("03", game.GS_Target_Display.text);
		Score(1);
		Lose();
		// The score of 1 is under that target, so the lost ball resets the display to 00 instead
		// of ending the match. A second later a new ball is in the field and pause can still be
		// tapped.
		Assert.Equal("00", game.GS_Display.text);
		Run("wait 1");
		Assert.InRange(ball.transform.position.y, -3f, 2.1f);
		Assert.Contains("can tap: m_pause", Show());
	}

	[Fact]
	public void Reflex_match_blockers_turn_the_ball_away() {
		StoreController.Set_Paid(true);
		Start();
		Play("m_select_PRO");
		Blocker_Script blocker = game._Blocker_Class[0];
		Assert.Equal(1f, blocker.anim_Blocker.localScale.x, 2);
		Assert.Equal(0f, ball.transform.position.x, 2);

		// The ball drops from 1.2 above the blocker. The loop runs while the ball keeps falling,
		// up to 120 frames, so turn ends at the lowest y reached and bump at the blocker
		// animation's largest offset.
		ball.Drop_Bomb(blocker.transform.position + new Vector3(0f, 1.2f, 0f));
		float bump = 0f, turn = 9f;
		for (int i = 0; i < 120 && ball.transform.position.y <= turn; i++) {
			turn = ball.transform.position.y;
			Player.Step();
			bump = System.Math.Max(bump, blocker.anim_Blocker.localPosition.magnitude);
		}
		Assert.True(turn > blocker.transform.position.y + 0.5f, "the ball passed through the blocker");
		Assert.True(bump > 0.05f);

		// A drop from height 6; after 1.5 s the camera has risen with the ball.
		ball.Drop_Bomb(new Vector3(0f, 6f, 0f));
		Player.Run(1.5f);
		Assert.True(game.g_CAM_Transform.localPosition.y > 0.2f, "the camera follows a high ball");

		Run("tap m_pause\nwait 1\ntap m_back\nwait 2");
		Assert.Equal(0f, blocker.anim_Blocker.localScale.x, 2);
	}

	[Fact]
	public void Doubles_match_drops_two_balls_and_a_point_needs_both() {
		StoreController.Set_Paid(true);
		Start();
		Play("m_select_DOUBLES");
		Ball_Phys[] balls = game._TheBall_class;
		// The two balls start at x = 1.25 and x = -1.25, mirrored.
		Assert.All(balls, b => Assert.Equal(1.25f, Mathf.Abs(b.transform.position.x), 2));
		Assert.Equal(-balls[0].transform.position.x, balls[1].transform.position.x, 2);

		Vector3 above = balls[0].paddle_trans.position + new Vector3(0f, 0.3f, 0f);
		// Steps until both balls are at or below 1.9, so both are in play before contact is
		// forced.
		while (balls.Any(b => b.transform.position.y > 1.9f)) {
			Player.Step();
		}
		// Ball 1 meets the paddle before ball 0 has this round, and rises all the same.
		Ball_Phys second = balls.First(b => b.DOUBLES_BALL_ID == 1);
		second.transform.position = above;
		Player.Run(0.2f);
		// One ball on the paddle gives no point.
		Assert.Equal("00", game.GS_Display.text);
		Assert.True(second.transform.position.y > above.y + 1f, "ball 1 hangs in the air");
		balls.First(b => b != second).transform.position = above;
		Player.Run(0.2f);
		// The point counts once the other ball meets the paddle too.
		Assert.Equal("01", game.GS_Display.text);
	}

	[Fact]
	public void Pause_nearly_stops_time_and_back_leaves_the_match() {
		Start();
		Play();
		// Pause brings up 9 menu items and slows time to 0.0001 rather than stopping it.
		Assert.Contains("menus on screen: 9", Run("tap m_pause\nwait 1\nshow"));
		Assert.Equal(0.0001f, Time.timeScale);
		Run("tap m_resume\nwait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("can tap: m_pause", Show());
		Run("tap m_pause\nwait 1\ntap m_back\nwait 3");
		Assert.Contains("menus on screen: 0", Show());
	}

	[Fact]
	public void Retry_plays_again_and_back_returns_to_the_main_menu() {
		Start();
		Play();
		Score(1);
		Lose();
		Run("wait 3\ntap m_retry\nwait 5");
		Assert.Contains("can tap: m_pause", Show());
		Assert.Equal("00", game.GS_Display.text);
		Score(2);
		Lose();
		Run("wait 3\ntap m_back\nwait 2");
		Assert.Contains("menus on screen: 0", Show());
		// The scores of the two matches, 1 and 2, head High_Scores_N in that order.
		Assert.Equal(new[] { 1, 2 }, game.scoreList_ANIM.High_Scores_N.Take(2));
	}
}
