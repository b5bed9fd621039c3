/*
 * Drives the menus outside the match: score boards, themes, sound and control, quit, the store,
 * sharing, rating and ads. Some tests first play a match to its end with a set score, so the
 * boards have an entry. The ad tests step a match frame by frame until the house ad is due. Store
 * outcomes are set with StoreController.Set_Paid; the base class starts each test unpaid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class Menu_Tests : Game_Test {

	/// <summary>
	/// Plays from the main menu, forces the given points, loses the ball and waits 3 s for the
	/// end-of-match menu.
	/// </summary>
	void Finish_Match(int points) {
		Play();
		Score(points);
		Lose();
		Run("wait 3");
	}

	[Fact]
	public void Score_boards_cycle_and_the_local_list_clears() {
		Start();
		Finish_Match(2);
		Run("tap m_back\nwait 2");
		string boards = Run("tap m_scores\nwait 2\nshow");
		Assert.Contains("Ann ..... 02", boards);
		Assert.Contains("can tap: m_score_lock m_back m_score_clear", boards);
		Assert.Equal("Weekly", game.Score_Button_Display.text);
		// Run's output comes first in the string, so each equality also proves that the tap
		// printed nothing. Each m_score_lock tap moves on through Weekly, All Time and Local, and
		// the Local board lists the saved entry again.
		Assert.Equal("All Time", Run("tap m_score_lock\nwait 1") + game.Score_Button_Display.text);
		Assert.Equal("Local", Run("tap m_score_lock\nwait 1") + game.Score_Button_Display.text);
		Assert.Contains("Ann ..... 02", Run("tap m_score_lock\nwait 1\nshow"));
		Assert.DoesNotContain("Ann ..... 02", Run("tap m_score_clear\nwait 1\nshow"));
		// Clearing the local list also resets data_10, which decodes to 0.
		Assert.Equal(0, game.GetComponent<TRIGS_LAW>().val_de(PlayerPrefs.GetString("data_10")));
		Assert.Contains("menus on screen: 0", Run("tap m_back\nwait 2\nshow"));
	}

	[Fact]
	public void Themes_apply_their_look_and_reset_at_restart_when_locked() {
		Start();
		// The selection number is one above the theme index: 5 picks _theme[4], named Ocean.
		// Likewise 3 stores 2 in data_2, and later 4 gives index 3.
		Run("tap m_themes\nwait 2\ntap m_themes_sel 5\nwait 2");
		Enhanced_Theme waves = game._theme[4].e_background;
		Assert.Equal(waves.i_End_Mve[1].y, waves.i_Trans[1].localPosition.y, 2);
		Assert.Equal("Ocean", game.Theme_Name_Display.text);
		Run("tap m_themes_sel 4\nwait 2");
		// Choosing another theme moves the Ocean wave piece back from its end position to its
		// start position.
		Assert.Equal(waves.i_Start_Mve[1].y, waves.i_Trans[1].localPosition.y, 2);
		Assert.Equal("sound: on", game.sound_sfx_text[0].text);
		Assert.Equal("play", game._menu_ANIM[0].menu_item_Sensor[0].gameObject.GetComponentInChildren<TextMesh>().text);
		Run("tap m_themes_sel 3\nwait 2");
		Assert.Equal(5.1f, game.g_CAM.orthographicSize);
		Assert.Equal(1f, game._Blocker_Class[0].blocker_Shadow.localScale.x);
		Assert.Equal(2, PlayerPrefs.GetInt("data_2"));
		// Unpaid, the restart sets the theme back to index 0.
		Start();
		Assert.Equal(0, game.This_Theme_Index);
	}

	[Fact]
	public void Sound_and_control_toggle() {
		Start();
		// One tap turns the sound off; the control still reads TAP.
		Assert.Contains("SOUND: OFF | CONTROL: TAP", Run("tap m_sound\nwait 0.5\nshow"));
		Assert.Contains("music off", Show());
		Assert.Contains("SOUND: ON", Run("tap m_sound\nwait 0.5\nshow"));
		Assert.Contains("music on", Show());
		Assert.Contains("CONTROL: SWIPE", Run("tap m_control\nwait 0.5\nshow"));
		Play();
		// A swipe from 200 to 900 sends the paddle right of x = 2, and the reverse swipe sends it
		// left of -2.
		Run("swipe 200 900\nwait 1");
		Assert.True(ball.paddle_trans.position.x > 2f);
		Run("swipe 900 200\nwait 1");
		Assert.True(ball.paddle_trans.position.x < -2f);
	}

	[Fact]
	public void Quit_asks_first_and_ends_the_program() {
		Start();
		Assert.Contains("menus on screen: 4", Run("tap m_quit\nwait 1\nshow"));
		Assert.Contains("menus on screen: 0", Run("tap m_back\nwait 1\nshow"));
		Assert.Contains("The game has quit.", Run("tap m_quit\nwait 1\ntap m_quit_YES\nshow"));
		Assert.True(Player.quit);
	}

	[Fact]
	public void Unpaid_store_answers_something_went_wrong() {
		Start();
		Run("tap m_more\nwait 1");
		Sprite slide = game.mm_SpriteRend.sprite;
		// After 2.5 s on the store page the banner is hidden and the slide sprite has changed.
		Assert.Contains("banner hidden", Run("wait 2.5\nshow"));
		Assert.NotSame(slide, game.mm_SpriteRend.sprite);
		// Unpaid, the purchase first shows Hold on...., then the failure message a second later.
		// Two seconds after that, no menus are on screen.
		Assert.Contains("Hold on....", Run("tap m_more_PURCHASE\nwait 0.5\nshow"));
		Assert.Contains("Something went wrong...", Run("wait 1\nshow"));
		Assert.Contains("menus on screen: 0", Run("wait 2\nshow"));
		Assert.Contains("Something went wrong...", Run("tap m_more\nwait 1\ntap m_more_RESTORE\nwait 1.5\nshow"));
		Assert.False(game.is_activated);
	}

	[Fact]
	public void Paid_purchase_unlocks_for_good() {
		Start();
		Run("tap m_more\nwait 1");
		// The store is set to paid after the page opens, so the purchase tap succeeds.
		StoreController.Set_Paid(true);
		Assert.Contains("Full Game Unlocked!", Run("tap m_more_PURCHASE\nwait 1.5\nshow"));
		string menu = Run("wait 2\nshow");
		Assert.Contains("menus on screen: 1", menu);
		Assert.Contains("banner hidden", menu);
		Run("tap m_themes\nwait 2\ntap m_themes_sel 4\nwait 2");

		// The store is unpaid again before the restart, so the unlock and theme index 3 must come
		// from saved data.
		StoreController.Set_Paid(false);
		Start();
		Assert.True(game.is_activated);
		Assert.Equal(3, game.This_Theme_Index);
		Assert.Contains("menus on screen: 1", Show());
	}

	[Fact]
	public void A_store_that_holds_the_purchase_restores_it_at_start() {
		StoreController.Set_Paid(true);
		Game_Scene.Load(7);
		// A paid store at boot restores the purchase within 4.5 s, and no banner is printed.
		string boot = Run("wait 4.5\nshow");
		Assert.True(game.is_activated);
		Assert.Contains("Purchase Restored", boot);
		Assert.DoesNotContain("Banner: shown", boot);
	}

	[Fact]
	public void Screenshot_shares_the_score_of_the_last_match() {
		Start();
		Finish_Match(2);
		Run("tap m_screenshot\nwait 0.5");
		Assert.Equal(1f, game.frame_trans.localScale.x);
		Assert.Equal("Ann", game.frame_sig.text);
		// The share text and picture are printed within 3 s, after which the menu is back at full
		// scale.
		string shared = Run("wait 3");
		Assert.Contains("Share: Share Caption | I just scored 2.", shared);
		Assert.Matches(@"picture \d+x\d+", shared);
		Assert.Equal(1f, game.menu_trans.localScale.x);
	}

	[Fact]
	public void Rate_opens_the_store_page() {
		Start();
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Run("tap m_rate"));
	}

	/// <summary>A match runs until the house ad's timer has run.</summary>
	void Arm_Ad() {
		Start();
		Play();
		// Steps one frame at a time until show_ad turns true, with no upper bound on the frames.
		while (!game.c_ADS.show_ad) {
			Player.Step();
		}
	}

	[Fact]
	public void House_ad_opens_on_a_lost_ball_after_its_timer() {
		Arm_Ad();
		Assert.Contains("menus on screen: 9", Run("tap m_pause\nwait 1\nshow"));
		Run("tap m_resume\nwait 1");
		Lose();
		// With the ad due, a lost ball slows time to 0.0001 and opens the ad.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.Contains("can tap: m_ad_close m_ad_link", Run("wait 2\nshow"));
		Assert.Contains("Open URL: https://play.google.com/", Run("tap m_ad_link"));
		Run("tap m_ad_close\nwait 2");
		// Closing the ad restores full time, and the match goes on with a new ball.
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("can tap: m_pause", Show());
		Assert.InRange(ball.transform.position.y, -9f, 2.1f);
	}

	[Fact]
	public void Leaving_the_match_from_pause_leaves_the_armed_ad_working() {
		Arm_Ad();
		// Leaving from pause keeps the ad due, so the first lost ball of the next match opens it.
		Run("tap m_pause\nwait 1\ntap m_back\nwait 3");
		Play();
		Lose();
		Assert.Contains("can tap: m_ad_close m_ad_link", Run("wait 2\nshow"));
	}

	[Fact]
	public void Banner_shows_in_menus_only_while_locked() {
		Start();
		// While the game is locked, the banner shows on the menus and after a match, and is hidden
		// in play and on the store page.
		Assert.True(game.ios_Ads.g_ADs.banner_shown);
		Play();
		Assert.False(game.ios_Ads.g_ADs.banner_shown);
		Score(1);
		Lose();
		Run("wait 3");
		Assert.True(game.ios_Ads.g_ADs.banner_shown);
		Run("tap m_back\nwait 2\ntap m_more\nwait 1");
		Assert.False(game.ios_Ads.g_ADs.banner_shown);
		Run("tap m_back\nwait 1");
		Assert.True(game.ios_Ads.g_ADs.banner_shown);
	}
}
