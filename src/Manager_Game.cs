/*
 * Runs a pendulum-and-ball game: Awake reads saved PlayerPrefs and fills the joint tables, then
 * Adjust_Gameview fits the camera, applies the saved theme, plays the intro slide, runs first-run
 * name entry and finally starts c_Update. c_Update is the per-frame loop: it moves the cameras,
 * turns raycast taps on tagged menu objects into actions, polls the on-screen keyboard and, while
 * a match is active, runs Controls and _TheBall_Track. Ball events reach add_score or
 * DOUBLES_Score, and a fallen ball goes to Should_Game_End, which either restarts play or ends the
 * match through Check_After_End_Match. Update only caches frame timing, which Controls and the
 * coroutines read. Purchase results come back through full_active and full_active_AUTO, which set
 * the state that anim_onoff_notification_hud shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.Purchasing;


/// <summary>
/// Most public fields are scene references set in the Inspector; the private fields hold match and
/// menu state shared by c_Update, Controls, the score methods and the coroutines.
/// </summary>
public class Manager_Game : MonoBehaviour {

	public Transform intro_trans;

	/// <summary>
	/// ad_state(true) is called only while is_activated is false, and ad_state(false) once
	/// activation is known or when the More menu opens.
	/// </summary>
	public _iAD ios_Ads;
	/// <summary>
	/// Supplies the is_IOS, is_Windows and show_ad flags plus the ad timer, link and rate calls
	/// used by the menu handlers.
	/// </summary>
	public AD_Manager c_ADS;

	public ManagerAudio c_AUDIO;

	/// <summary>
	/// iAP_button is set on this object before a purchase or restore is started; the outcome
	/// returns through full_active.
	/// </summary>
	public Purchaser c_IAP;

	public Score_Title_Anims sc_ANIM;

	public Pendulum_Anims _ThePend_class;
	
	// Menus
	public int total_menu;
	/// <summary>
	/// Indexed by menu section number. In this file 9 is opened by m_pause, 10 comes before the
	/// m_select_ taps, 7 and 8 bracket the start of a match, 12 goes with the score list, and 5 or
	/// 11 is the More menu.
	/// </summary>
	public Menu_Animation[] _menu_ANIM;
	public Countdown_Script cnt_ANIM;
	
	public Score_Display_Anim scoreList_ANIM;

	public TextMesh Score_Button_Display;
	
	/// <summary>
	/// Index into _menu_ANIM of the open section; m_back reads it to decide what to close and where
	/// to return, and the purchase result closes it.
	/// </summary>
	public int Menu_Section_Index_Current;

	// Controls
	public bool PC_Control;
	public bool Use_Accel;
	/// <summary>
	/// Copied from Time.deltaTime in Update, so it is scaled time; any motion driven by it nearly
	/// stops while Time.timeScale is 0.0001.
	/// </summary>
	public float Time_Delta;
	/// <summary>
	/// deltaTime divided by timeScale, the real frame length. For example, with timeScale 0.0001
	/// and a scaled delta of 0.0000016 this gives 0.016.
	/// </summary>
	public float Time_Fraction_Delta;
	float Time_Real;
	
	/// <summary>
	/// Target direction for the pendulum, clamped to -1..1 in Controls; its sign follows whichever
	/// of fake_leftkey and fake_rightkey is set.
	/// </summary>
	float accel;
	/// <summary>
	/// Five chained joints; each follows accel at its own speed from r_speed and swings up to its
	/// own angle from r_angle.
	/// </summary>
	public Transform[] swivle;
	/// <summary>
	/// Per-joint follow speeds, filled in Awake from 4 up to 10 so that later joints react faster.
	/// </summary>
	float[] r_speed = new float[5];
	/// <summary>
	/// Per-joint maximum angle in degrees, 56 to 60, multiplied by the eased value to give each
	/// joint's rotation.
	/// </summary>
	float[] r_angle = new float[5];
	/// <summary>
	/// Per-joint smoothed copy of accel; Controls lerps each entry toward accel every frame.
	/// </summary>
	float[] accel_ease = new float[5];
	/// <summary>
	/// Last angle applied to each joint; entry 4 is mirrored onto special_PEND.
	/// </summary>
	float[] _swivle_angle = new float[5];
	
	public int _TheBall_total;
	public int _TheTarget_total;
	/// <summary>
	/// Entry 0 is the only ball moved outside doubles mode; entries 0 and 1 are both used in
	/// doubles.
	/// </summary>
	public Ball_Phys[] _TheBall_class;
	/// <summary>
	/// The first two entries have their shadows scaled by the theme code; in professional mode
	/// End_Game hides the first _TheTarget_total blockers.
	/// </summary>
	public Blocker_Script[] _Blocker_Class;
	
	public Transform[] border_;
	
	public Camera g_CAM;
	public Camera bg_CAM;
	public Camera m_CAM;
	public Transform g_CAM_Transform;
	public Transform b_CAM_Transform;
	public Transform b_CAM;
	public Transform all_Cam;
	public Transform frame_trans;
	public Transform menu_trans;
	public TextMesh frame_sig;
	public Transform cam_shot;
	
	/// <summary>
	/// Current match score; Start_Game and Should_Game_End reset it and the display pads it with a
	/// zero below 10.
	/// </summary>
	int Game_Score;
	public TextMesh GS_Display;
	public TextMesh GS_Target_Display;
	public Target_Swiper GS_Swipe;

	// Screenshot
	public Transform[] sy_point;
	public Transform[] sx_point;
	/// <summary>
	/// fake_leftkey and fake_rightkey act as a virtual direction key; Initializationg_Of_All sets
	/// exactly one of them, and Controls flips them on a tap or sets them from a swipe.
	/// </summary>
	bool fake_leftkey;
	bool fake_rightkey;
	/// <summary>
	/// Set by add_score when the score reaches hs_list[score_index]; Check_After_End_Match only
	/// picks a record sound and submits the record when this is true.
	/// </summary>
	bool new_High_Score;	
	
	/// <summary>
	/// Name used for the current match's score and screenshot signature; user_name_default is the
	/// saved name stored under data_1.
	/// </summary>
	string user_name_string = string.Empty;
	string user_name_default = string.Empty;

	bool Tap_Controls = true;
	public TextMesh[] sound_sfx_text;
	public TextMesh[] control_scheme_display;
	
	/// <summary>
	/// In swipe mode this marks a press whose start X is being tracked; in tap mode it stays set
	/// until release, so one press flips direction only once.
	/// </summary>
	bool first_touch;
	float first_touch_X_Point;
	float first_touch_Time;
	
	/// <summary>
	/// Set false when the menus start; c_Update runs match play only while it is false.
	/// </summary>
	bool Menu_Item_Touched;
	bool Menu_IsActive;
	bool Game_IsActive;
	
	/// <summary>
	/// Keyboard opened for first-run name entry and for m_new; c_Update polls it while
	/// user_name_entry is true.
	/// </summary>
	TouchScreenKeyboard this_keyboard;
	public TextMesh User_Name_Entery_Display;
	public Menu_Animation User_Name_Entry_Anim;
	public TextMesh User_Name_Default_Display;
	
	/// <summary>
	/// Cleared in Awake when data_0 holds 100; otherwise Adjust_Gameview runs the first-run name
	/// loop until it is cleared.
	/// </summary>
	bool FIRST_RUN = true;
	/// <summary>
	/// user_name_entry_escape is reset here but not read in this class; user_name_entry set true
	/// blocks menu raycasts while the keyboard is polled.
	/// </summary>
	bool user_name_entry_escape;
	public bool user_name_entry;
	/// <summary>
	/// Next slot in hs_list that the running score must reach; add_score advances it.
	/// </summary>
	public int score_index;
	/// <summary>
	/// Set once the score passes slot hs_index; after that add_score stops comparing and plays the
	/// plain score sound.
	/// </summary>
	bool Max_HighScore;
	public bool Match_Quit;
	
	public TextMesh Mini_Tut_Display;
	public Transform Mini_Tut_Txt_Trans;
	public Transform Mini_Tut_Txt_Group;
	/// <summary>
	/// Keeps Mini_Tutorial's hint loop running; the player's first tap or swipe in Controls clears
	/// it.
	/// </summary>
	bool Mini_Tut_Active = true;
	
	// Game Mode
	public bool DOUBLES_Mode;
	public bool PROFESSIONAL_Mode;
	/// <summary>
	/// Set when the single ball falls below -10; it stops the professional-mode camera follow and
	/// Should_Game_End clears it again.
	/// </summary>
	public bool PRO_RESET_ACTIVATED;
	
	// More
	public int main_menu_index;
	/// <summary>
	/// Index of the More menu: 11 when c_ADS reports iOS, otherwise 5.
	/// </summary>
	int more_menu_index;

	// Themes
	public int This_Theme_Index;
	public TextMesh Theme_Name_Display;
	
	/// <summary>
	/// hs_pass is the score that ends a match, hs_index the top slot used in hs_list, and hs_list
	/// the mode's score table; all three are copied from scoreList_ANIM for the chosen mode.
	/// </summary>
	int hs_pass;
	int hs_index;
	public int[] hs_list;
	
	/// <summary>
	/// Doubles hit state: slot 0 marks the first ball of a pair, slot 1 the second; DOUBLES_Score
	/// resets it to false, false after each point.
	/// </summary>
	bool[] DOUBLES_BALL_Hit = new bool[2];
	
	public Theme_Select[] _theme;
	
	public bool is_activated;
	
	public int total_GUI_Mat;
	public Material[] _GUI_Mat;
	
	// Scores
	bool select_game;
	bool select_scores;
	
	// Mode Display
	public Transform mode_Display;
	public TextMesh mode_Text;
	
	public Transform paddle_ring;
	public Transform regular_PEND;
	public Transform special_PEND;
	public Transform special_PEND_HECTI;
	public Transform special_PEND_SS;
	/// <summary>
	/// Picks one of three shapes for theme 10; it indexes the three texture arrays and
	/// ss_pend_scale, so it must stay in 0..2.
	/// </summary>
	public int ss_INDEX;
	public Material ss_bg_mat;
	public Texture[] ss_bg_texture;
	public Material ss_pend_mat;
	public Texture[] ss_pend_texture;
	public Material ss_pivot_mat;
	public Texture[] ss_pivot_texture;
	
	Vector3[] ss_pend_scale = new Vector3[3];
	public Transform ss_Background;
	public Transform ss_Pendulum;
	
	public Transform score_label_group;
	public TextMesh score_label_tag;

	/// <summary>
	/// Recorded by Adjust_Gameview; theme 2 uses size 5.1 only when this is set.
	/// </summary>
	bool wall_equal_edge;
	/// <summary>
	/// Camera size fitted at startup and restored when a theme other than 2 is chosen.
	/// </summary>
	float current_Cam_Size;
	/// <summary>
	/// Game_Paused and Temporary_Control_Disable freeze play; when the latter is set and the game
	/// is not paused, c_Update clears it, so controls come back one frame later.
	/// </summary>
	bool Game_Paused;
	bool Temporary_Control_Disable;
	/// <summary>
	/// Set by full_active_AUTO; Adjust_Gameview reads it once after the intro slide to show the
	/// restore notice.
	/// </summary>
	bool game_autorestore;
	
	/// <summary>
	/// Mode of the last chosen match: 0 plain, 1 REFLEX and 2 DOUBLES, matching the mode_Text
	/// labels; the screenshot message and clear_Display use it.
	/// </summary>
	int last_mode;
	/// <summary>
	/// Score-list toggle state, cycling 1, 2, 3 on each m_score_lock tap.
	/// </summary>
	int score_display_flip = 1;
	
	// More + IAP
	public SpriteRenderer mm_SpriteRend;
	public SpriteRenderer mm_SpriteRend_ios;
	public Sprite[] mm_Slide;
	public TextMesh status_text;
	public Menu_Animation noti_anim;
	public Menu_Animation noti2_anim;
	
	/// <summary>
	/// iap_state 0 means success and 1 failure; anim_state picks the branch of
	/// anim_onoff_notification_hud; iap_button 0 buys and 1 restores.
	/// </summary>
	int iap_state;
	int anim_state;
	int iap_button;
	
	void Awake() {
		
		// Requests 60 frames per second; Time_Delta is still read from the real frame time.
		Application.targetFrameRate = 60;

		// Activation is a data_00 value of 10000 or more. Otherwise a random 0..9998 is written,
		// which stays below the mark; full_active writes 10000..99998.
		if (PlayerPrefs.GetInt("data_00") >= 10000) {
			main_menu_index = 1;
			is_activated = true;
		} else {
			PlayerPrefs.SetInt("data_00", UnityEngine.Random.Range(0, 9999));
			main_menu_index = 0;
			is_activated = false;
		}

		// The More menu section differs per platform, and display_notification_hud and m_more both
		// use this index.
		if(c_ADS.is_IOS) {
			more_menu_index = 11;
		} else {
			more_menu_index = 5;
		}
		
		mode_Text.text = "PENDULUM";
		
		// The three shapes of theme 10; shape 2 is drawn 1.2 times larger in X and Y.
		ss_pend_scale[0] = new Vector3(1f, 1f, 1f);
		ss_pend_scale[1] = new Vector3(1f, 1f, 1f);
		ss_pend_scale[2] = new Vector3(1.2f, 1.2f, 1f);
		// 999 is the ball type the theme switch also uses when a theme has no enhanced ball.
		_TheBall_class[0].Set_Ball_Type(999);
		_TheBall_class[1].Set_Ball_Type(999);
		
		// Sets render queue 2013 on the first total_GUI_Mat materials, so total_GUI_Mat must not
		// exceed the array length.
		for(int i=0; i<total_GUI_Mat; i++) {
			_GUI_Mat[i].renderQueue = 2013;
		}
		
		control_scheme_display[0].text = control_scheme_display[1].text = "CONTROL: TAP";
		
		// The first-run loop writes 100 to data_0 once a name is accepted, so any other value
		// means no saved name; in that case the saved theme is reset to 0.
		if (PlayerPrefs.GetInt("data_0") == 100) {
			FIRST_RUN = false;
			user_name_default = PlayerPrefs.GetString("data_1");
		} else {
			PlayerPrefs.SetInt("data_2", 0);
		}
		
		
		// Ten zeros so hs_list can be indexed before a mode sets the real table.
		hs_list = new int[10];
		
		// Controls
		r_speed[0] = 4f;
		// Speeds rise by 1.5 per joint and angles by 1 degree, so the chain tip moves fastest and
		// swings widest.
		r_speed[1] = 5.5f;
		r_speed[2] = 7f;
		r_speed[3] = 8.5f;
		r_speed[4] = 10f;
		
		r_angle[0] = 56f;
		r_angle[1] = 57f;
		r_angle[2] = 58f;
		r_angle[3] = 59f;
		r_angle[4] = 60f;
		
		// Intro panel starts centred and the tutorial group off to the left until Show_Tut moves
		// it.
		intro_trans.localPosition = new Vector3(0f, 0f, 0f);
		Mini_Tut_Txt_Group.localPosition = new Vector3(-10f, 0f, 0f);
		
		// Screenshot frame hidden (scale 0) and menu shown; Take_Screenshot swaps these two and
		// then swaps them back.
		frame_trans.localScale = new Vector3(0f, 0f, 0f);
		menu_trans.localScale = new Vector3(1f, 1f, 1f);
		all_Cam.localPosition = Vector3.zero;
		
		// Started by name so it shares the string-based start and stop used for the other
		// coroutines.
		StartCoroutine("Adjust_Gameview");

	}
	
	void Start() {
		sound_sfx_text[0].text = sound_sfx_text[1].text = "SOUND: ON";
	}
	
	/// <summary>
	/// Startup sequence, run as one coroutine so the waits and animations can pause between steps;
	/// it ends by starting c_Update.
	/// </summary>
	IEnumerator Adjust_Gameview() {
		
		bool adjustingview = true;
		
		// Starts at size 5 and shrinks by 0.0001 per pass until world X 2.7 lands past the right
		// screen edge. The search runs within one frame, with no yield inside the loop.
		g_CAM.orthographicSize = 5f;
		
		while(adjustingview) {
			
			if(Screen.width < g_CAM.WorldToScreenPoint(new Vector3(2.7f, 0f, 10f)).x) {
			
				adjustingview = false;
				
				// Floor for narrow screens: if the fit stops at, say, 4.1, the size is raised back
				// to 4.27.
				if(g_CAM.orthographicSize < 4.27f) {
					g_CAM.orthographicSize = 4.27f;
				}
				
				wall_equal_edge = true;
				
				// Saved so later theme changes can restore the fitted size after theme 2 has set
				// 5.1.
				current_Cam_Size = g_CAM.orthographicSize;
				
				print("Adjusted = "+g_CAM.WorldToScreenPoint(new Vector3(2.7f, 0f, 10f)).x);
				
			} else {
			
				g_CAM.orthographicSize -= 0.0001f;
			
			}
		}

		yield return null;
		
		frame_trans.localScale = new Vector3(0f, 0f, 0f);
		menu_trans.localScale = new Vector3(1f, 1f, 1f);
		
		b_CAM.localPosition = new Vector3(0f, 0f, -10f);
		cam_shot.localScale = new Vector3(0f, 0f, 0f);

		// Resets match state and sets a random start pose before the menus become active.
		Initializationg_Of_All();

		Menu_Item_Touched = false;
		Menu_IsActive = true;
		Game_IsActive = false;

		// Waits 3.2 seconds, and 3 more when c_ADS reports Windows, before applying the theme and
		// sliding the intro away.
		yield return new WaitForSeconds(3.2f);
		
		if (c_ADS.is_Windows) {
			yield return new WaitForSeconds(3f);
		}
		
		// For a returning player the saved theme is applied; while not activated, data_2 is first
		// reset so theme 0 is used.
		if (!FIRST_RUN) {
			
			if (!is_activated) {
				PlayerPrefs.SetInt("data_2", 0);
			}
			
			This_Theme_Index = PlayerPrefs.GetInt("data_2");
			// data_2 indexes _theme directly, so a stored value must be within the array.
			Theme_Name_Display.text = _theme[This_Theme_Index].Theme_Name;

			_theme[This_Theme_Index].Set_Colour(true);
			
			if(_theme[This_Theme_Index].enhanced_Ball) {
				int b_id = _theme[This_Theme_Index].enhanced_Ball_ID;
				
				_TheBall_class[0].Set_Ball_Type(b_id);
				_TheBall_class[1].Set_Ball_Type(b_id);
			}
			
			// Theme 2 uses a fixed size of 5.1 instead of the fitted size.
			if(This_Theme_Index == 2 && wall_equal_edge) {
				g_CAM.orthographicSize = 5.1f;
			} else {
				g_CAM.orthographicSize = current_Cam_Size;
			}
			
			// Blocker shadows are shown only for theme 2.
			if(This_Theme_Index == 2) {
				for(int i=0; i<2; i++) {
					_Blocker_Class[i].blocker_Shadow.localScale = new Vector3(1f, 1f, 1f);
				}
			} else {
				for(int i=0; i<2; i++) {
					_Blocker_Class[i].blocker_Shadow.localScale = Vector3.zero;
				}
			}
			
			// Three paddle looks: themes 2 and 10 with an enhanced paddle swap in special_PEND,
			// other enhanced-paddle themes show the ring with the regular pendulum, and plain
			// themes show only the regular pendulum. m_themes_sel repeats this block, so both must
			// be kept in step.
			if(_theme[This_Theme_Index].enhanced_Paddle) {
			
				if(This_Theme_Index == 2 || This_Theme_Index == 10) {

					paddle_ring.localScale = Vector3.zero;
					regular_PEND.localScale = Vector3.zero;
					special_PEND.localScale = new Vector3(1f, 1f, 1f);
					
					if(This_Theme_Index == 2) {
						
						special_PEND_SS.localScale = Vector3.zero;
						special_PEND_HECTI.localScale = new Vector3(1f, 1f, 1f);
						
					} else {
						
						// Integer Random.Range excludes its upper bound, giving a shape of 0, 1 or
						// 2 that indexes all three texture arrays.
						ss_INDEX = UnityEngine.Random.Range(0, 3);
						ss_bg_mat.mainTexture = ss_bg_texture[ss_INDEX];
						ss_pivot_mat.mainTexture = ss_pivot_texture[ss_INDEX];
						ss_pend_mat.mainTexture = ss_pend_texture[ss_INDEX];
						
						ss_Background.localScale = new Vector3(1f, 1f, 1f);
						ss_Pendulum.localScale = ss_pend_scale[ss_INDEX];
						
						special_PEND_SS.localScale = ss_pend_scale[ss_INDEX];
						special_PEND_HECTI.localScale = Vector3.zero;
					
					}
				
				} else {
					
					paddle_ring.localScale = new Vector3(1f, 1f, 1f);
					regular_PEND.localScale = new Vector3(1f, 1f, 1f);
					special_PEND.localScale = Vector3.zero;
					
					ss_Background.localScale = Vector3.zero;
					ss_Pendulum.localScale = Vector3.zero;
					
					special_PEND_SS.localScale = Vector3.zero;
					special_PEND_HECTI.localScale = Vector3.zero;
				
				}

			} else {

				paddle_ring.localScale = Vector3.zero;
				regular_PEND.localScale = new Vector3(1f, 1f, 1f);
				special_PEND.localScale = Vector3.zero;
				
				ss_Background.localScale = Vector3.zero;
				ss_Pendulum.localScale = Vector3.zero;
				
				special_PEND_SS.localScale = Vector3.zero;
				special_PEND_HECTI.localScale = Vector3.zero;
				
			}
			
		} else {

			// First run always uses theme 0 with the plain paddle.
			This_Theme_Index = 0;
			Theme_Name_Display.text = _theme[0].Theme_Name;
			
			_theme[0].Set_Colour(true);
			
			if(_theme[This_Theme_Index].enhanced_Ball) {
				int b_id = _theme[This_Theme_Index].enhanced_Ball_ID;
				
				_TheBall_class[0].Set_Ball_Type(b_id);
				_TheBall_class[1].Set_Ball_Type(b_id);
			}
			
			for(int i=0; i<2; i++) {
				_Blocker_Class[i].blocker_Shadow.localScale = Vector3.zero;
			}
			
			paddle_ring.localScale = Vector3.zero;
			regular_PEND.localScale = new Vector3(1f, 1f, 1f);
			special_PEND.localScale = Vector3.zero;
			
			ss_Background.localScale = Vector3.zero;
			ss_Pendulum.localScale = Vector3.zero;
			
			special_PEND_SS.localScale = Vector3.zero;
			special_PEND_HECTI.localScale = Vector3.zero;
			
		}
		
		// Slides the intro 10 units left over 0.45 s using smoothstep f*f*(3-2f); at f = 0.5 the
		// easing is 0.5, so the panel is halfway.
		float m_f = 0f;

		while(m_f < 1f) {
			m_f += Time.deltaTime / .45f;

			float easing = m_f * m_f * (3 - 2 * m_f);
			
			intro_trans.localPosition = Vector3.Lerp (Vector3.zero, new Vector3(-10f, 0f, 0f), easing);
			
			yield return null;
		}
		
		// Ad banner on when not activated; when activated and full_active_AUTO has run, the
		// restore notice is shown through state 2.
		if(!is_activated) {
			ios_Ads.ad_state(true);
		} else {
			ios_Ads.ad_state(false);
			
			if(game_autorestore) {
				
				anim_state = 2;
				StopCoroutine("anim_onoff_notification_hud");
				StartCoroutine("anim_onoff_notification_hud");
				
			}
		}

		c_AUDIO.In_Menu = true;

		c_AUDIO.Stop_Start_Music(false);
		
		// Blocks this coroutine, one frame per pass, until a name is confirmed or cancelled;
		// c_Update only starts afterwards.
		if (FIRST_RUN) {
			User_Name_Entery_Display.text = "Player Name";
			User_Name_Entry_Anim.Animate_Sequence(true);
			this_keyboard = TouchScreenKeyboard.Open(string.Empty);
			
			while (FIRST_RUN) {
				
				// A finished keyboard, or one that closed without being cancelled, counts as
				// confirmation and writes 100 to data_0 so the loop is skipped on later launches.
				if (this_keyboard.done || (!this_keyboard.active && !this_keyboard.wasCanceled)) {
					
					PlayerPrefs.SetInt("data_0", 100);
				
					PlayerPrefs.SetString("data_1", user_name_default);
				
					User_Name_Entry_Anim.Animate_Sequence(false);
				
					FIRST_RUN = false;
				
				} else if(this_keyboard.wasCanceled) {
				
					user_name_default = "Player";
					PlayerPrefs.SetString("data_1", user_name_default);
				
					User_Name_Entry_Anim.Animate_Sequence(false);
				
					FIRST_RUN = false;
				
				} else if(this_keyboard.active) {

					// Text over 20 characters is rolled back to the last accepted name. Shorter
					// text is refiltered when its length changes, for example "ab!" becomes "ab",
					// and the filtered text is written back into the keyboard.
					int string_length = this_keyboard.text.Length;

					if(string_length <= 20) {
						
						if (this_keyboard.text.Length != user_name_default.Length) {
							
							user_name_default = username_entry_check(this_keyboard.text);
							
							this_keyboard.text = user_name_default;
							
						}
							
						if(user_name_default != string.Empty) {
							User_Name_Entery_Display.text = user_name_default;
						} else {
							User_Name_Entery_Display.text = "Player Name";
						}
					
					} else {
					
						this_keyboard.text = user_name_default;

					}
				}
				
				yield return null;
			}
		
			// A confirmed empty name falls back to Player and is saved.
			if (user_name_default == string.Empty) {
				user_name_default = "Player";
			
				PlayerPrefs.SetString("data_1", user_name_default);
			}
		}
		
		User_Name_Default_Display.text = user_name_default;
		
		// Shows the score title and the main menu for the activation state, then starts the
		// per-frame loop.
		sc_ANIM.Animate_Sequence(true, false, false, false);
		_menu_ANIM[main_menu_index].Animate_Sequence(true);

		StartCoroutine("c_Update");
		
	}
	
	/// <summary>
	/// Calls Reset_If_Off on both notification panels and on the first total_menu menus.
	/// </summary>
	public void All_Menu_Reset() {
		
		noti_anim.Reset_If_Off();
		noti2_anim.Reset_If_Off();
		
		for(int i=0; i<total_menu; i++) {
			_menu_ANIM[i].Reset_If_Off();
		}
		
	}
	
	/// <summary>
	/// Per-match reset, called at startup and before each new match; it sets direction, pose and
	/// the score-tracking flags.
	/// </summary>
	public void Initializationg_Of_All() {
		
		DOUBLES_BALL_Hit = new bool[2];
		
		// In doubles the ball given ID 0 is chosen at random, with the other ball getting 1.
		if(DOUBLES_Mode) {
			
			if(UnityEngine.Random.Range(0, 100) > 50) {
				
				_TheBall_class[0].DOUBLES_BALL_ID = 0;
				_TheBall_class[1].DOUBLES_BALL_ID = 1;
				
			} else {

				_TheBall_class[0].DOUBLES_BALL_ID = 1;
				_TheBall_class[1].DOUBLES_BALL_ID = 0;
				
			}
		}
		
		
		
		fake_leftkey = false;
		fake_rightkey = false;
		
		
		// Values 0..49 start the pendulum swinging left and 50..99 right, so each direction has
		// even odds.
		if(UnityEngine.Random.Range(0, 100) < 50) {
			accel = -1;
			fake_leftkey = true;
		} else {
			accel = 1;
			fake_rightkey = true;
		}

		// Each joint snaps to its full angle with no easing; for example joint 4 with accel -1
		// starts at -60 degrees.
		for (int x = 0; x < 5; x++) {
			
			accel_ease[x] = accel;
			
			_swivle_angle[x] = r_angle[x] * accel;
			swivle[x].localEulerAngles = new Vector3(0f, 0f, _swivle_angle[x]);

		}
		
		// special_PEND is turned opposite to the tip joint, as Controls does every frame for theme
		// 2.
		special_PEND.localEulerAngles = new Vector3(0f, 0f, _swivle_angle[4] * -1f);
		
		new_High_Score = false;
		PRO_RESET_ACTIVATED = false;
		
		Game_Paused = false;
		Temporary_Control_Disable = false;
		
		first_touch = false;
		first_touch_X_Point = 0f;
		first_touch_Time = 0f;
		
		user_name_entry = false;
		User_Name_Entery_Display.text = string.Empty;
		user_name_entry_escape = false;
		score_index = 0;
		Max_HighScore = false;
		
		Match_Quit = false;
	}
	
	/// <summary>
	/// Zeroes the score, shows "00" and lets c_Update run Controls and ball tracking.
	/// </summary>
	public void Start_Game() {
		
		Game_Score = 0;
		GS_Display.text = "0"+Game_Score;

		Game_IsActive = true;
		
	}
	
	/// <summary>
	/// Starts the hint coroutine only if the player has not yet acted this match; the group is
	/// reset off-screen first.
	/// </summary>
	public void Show_Tut() {
		
		if(Mini_Tut_Active) {
			
			Mini_Tut_Display.text = string.Empty;
			
			Mini_Tut_Txt_Group.localPosition = new Vector3(-10f, 0f, 0f);
			
			StartCoroutine("Mini_Tutorial");
			
		}
	}
	
	/// <summary>
	/// Counts a point only after both balls are hit in turn. A hit on ID 0 marks slot 0 and plays
	/// sound 14; a later hit on ID 1 completes the pair, adds 1 and clears both slots. A first hit
	/// on ID 1 swaps the two balls' IDs, so the ball just hit becomes ID 0 and slot 0 is marked
	/// while the other ball is awaited.
	/// </summary>
	public void DOUBLES_Score(int ball_id) {
		
		if(DOUBLES_BALL_Hit[ball_id] == false) {
			DOUBLES_BALL_Hit[ball_id] = true;
		}
		
		if(DOUBLES_BALL_Hit[0] && DOUBLES_BALL_Hit[1]) {
			
			DOUBLES_BALL_Hit = new bool[2];
			add_score(1);
			
		} else {
			
			if(ball_id == 1) {
				
				if(_TheBall_class[0].DOUBLES_BALL_ID == 1) {
					
					_TheBall_class[0].DOUBLES_BALL_ID = 0;
					_TheBall_class[1].DOUBLES_BALL_ID = 1;
					
				} else if(_TheBall_class[1].DOUBLES_BALL_ID == 1) {
					
					_TheBall_class[0].DOUBLES_BALL_ID = 1;
					_TheBall_class[1].DOUBLES_BALL_ID = 0;
					
				}
				
				DOUBLES_BALL_Hit[0] = true;
				DOUBLES_BALL_Hit[1] = false;
				
			}
			
			c_AUDIO.playGameSFX(14);
		}
		
	}
	
	/// <summary>
	/// Adds to the score and checks the next high-score slot. For example, with hs_list starting 3,
	/// 5, 5, 9 and hs_index 3, reaching 5 at slot 1 plays sound 12, moves to slot 2, then skips the
	/// equal 5 to stop at slot 3. Reaching slot hs_index plays 13 and sets Max_HighScore. If
	/// score_index is above hs_index, no sound plays.
	/// </summary>
	public void add_score(int amt) {
		
		Game_Score += amt;
		
		if(Game_Score < 10) {
			GS_Display.text = "0"+Game_Score;
		} else {
			GS_Display.text = Game_Score+string.Empty;
		}
		
		if(Max_HighScore == false) {

			if(Game_Score >= hs_list[score_index]) {

				new_High_Score = true;

				if(score_index <= hs_index) {
					
					if(score_index == hs_index) {
							Max_HighScore = true;
							c_AUDIO.playGameSFX(13);
					} else {
						c_AUDIO.playGameSFX(12);
					}
					
					score_index++;

					if(Max_HighScore == false) {
							
						bool index_adj_done = false;
							
						// Skips slots equal to the current score so one score does not trigger the
						// record sound again, stopping at hs_index.
						while(Game_Score == hs_list[score_index] && index_adj_done == false) {

							if(score_index >= hs_index) {
									
								index_adj_done = true;
									
							} else {
									
								score_index++;
									
							}
						}
					}
					GS_Swipe.Animate_Sequence(true);
				}
				
			} else {
				c_AUDIO.playGameSFX(0);
			}
		} else {
				c_AUDIO.playGameSFX(0);
		}
	}
	
	/// <summary>
	/// Resets every ball without restarting it, hides the blockers in professional mode and
	/// animates the pendulum out.
	/// </summary>
	public void End_Game() {
		
		for(int i=0; i<_TheBall_total; i++) {
			
			_TheBall_class[i].Reset_Ball(false);
			
		}
		
		if(PROFESSIONAL_Mode) {
			
			for(int i=0; i<_TheTarget_total; i++) {
				_Blocker_Class[i].Blocker_Show(false);
			}
		}
		
		_ThePend_class.Animate_Sequence(false);
		
	}
	
	/// <summary>
	/// Ends a match. If a record was set, it picks a sound, submits the score and reloads the
	/// mode's tables, since the submission can change them; then it checks for a near miss of the
	/// pass mark.
	/// </summary>
	void Check_After_End_Match() {
		
		Game_IsActive = false;
		Menu_IsActive = true;
		
		End_Game();
		
		if(new_High_Score) {
			
			// Marks a narrow result: the next unreached slot is positive and the score is within 1
			// of it, for example slot 12 against score 11.
			bool high = false;
			if(Max_HighScore == false) {
				if(hs_list[score_index] > 0) {
					if(hs_list[score_index] - Game_Score < 2) {
						high = true;
					}
				}
			}

			// From 20 points up, the highest filled slot the score beats picks the sound pair,
			// tested from slot 9 down; slot 0 with a narrow result plays 10. Scores of 10..19, or
			// 20+ beating no filled slot, play 4.
			if(Game_Score >= 20) {
				

				if(hs_list[9] > 0 && Game_Score > hs_list[9]) {
				
					if(high) {
						c_AUDIO.playGameSFX(9);
					} else {
						c_AUDIO.playGameSFX(7);
					}
					
				} else if(hs_list[8] > 0 && Game_Score > hs_list[8]) {
				
					if(high) {
						c_AUDIO.playGameSFX(9);
					} else {
						c_AUDIO.playGameSFX(7);
					}
					
				} else if(hs_list[7] > 0 && Game_Score > hs_list[7]) {
					
					if(high) {
						c_AUDIO.playGameSFX(8);
					} else {
						c_AUDIO.playGameSFX(6);
					}
			
				} else if(hs_list[6] > 0 && Game_Score > hs_list[6]) {
					
					if(high) {
						c_AUDIO.playGameSFX(8);
					} else {
						c_AUDIO.playGameSFX(6);
					}
			
				} else if(hs_list[5] > 0 && Game_Score > hs_list[5]) {
					
					if(high) {
						c_AUDIO.playGameSFX(8);
					} else {
						c_AUDIO.playGameSFX(6);
					}
			
				} else if(hs_list[4] > 0 && Game_Score > hs_list[4]) {
					
					if(high) {
						c_AUDIO.playGameSFX(8);
					} else {
						c_AUDIO.playGameSFX(5);
					}
			
				} else if(hs_list[3] > 0 && Game_Score > hs_list[3]) {
					
					if(high) {
						c_AUDIO.playGameSFX(8);
					} else {
						c_AUDIO.playGameSFX(5);
					}
			
				} else if(hs_list[2] > 0 && Game_Score > hs_list[2]) {
					
					if(high) {
						c_AUDIO.playGameSFX(8);
					} else {
						c_AUDIO.playGameSFX(5);
					}
			
				} else if(hs_list[1] > 0 && Game_Score > hs_list[1]) {
					
					if(high) {
						c_AUDIO.playGameSFX(8);
					} else {
						c_AUDIO.playGameSFX(4);
					}
			
				} else if(hs_list[0] > 0 && Game_Score > hs_list[0]) {
					
					if(high) {
						c_AUDIO.playGameSFX(10);
					} else {
						c_AUDIO.playGameSFX(4);
					}
				
				} else if(Game_Score >= 10) {
				
					c_AUDIO.playGameSFX(4);
				
				}

			} else if(Game_Score >= 10) {
				
				c_AUDIO.playGameSFX(4);
				
			}
			
			// Submits the score under the match name, then copies the chosen mode's index, pass
			// mark and table back into hs_index, hs_pass and hs_list.
			scoreList_ANIM.Set_Game_Score(user_name_string, Game_Score);
			
			if(DOUBLES_Mode) {
				hs_index = scoreList_ANIM.High_Index_D;
				hs_pass = scoreList_ANIM.Pass_Mark_D;
				hs_list = scoreList_ANIM.High_Scores_D;
			} else if(PROFESSIONAL_Mode) {
				hs_index = scoreList_ANIM.High_Index_P;
				hs_pass = scoreList_ANIM.Pass_Mark_P;
				hs_list = scoreList_ANIM.High_Scores_P;
			} else {
				hs_index = scoreList_ANIM.High_Index_N;
				hs_pass = scoreList_ANIM.Pass_Mark_N;
				hs_list = scoreList_ANIM.High_Scores_N;
			}

		}
		
		// For scores of 16 or more that miss the pass mark, ending within 2 points plays 10; for
		// example pass 20 and score 18 differ by 2.
		if(Game_Score < hs_pass && Game_Score > 15) {
			
			if(hs_pass - Game_Score < 3) {
				c_AUDIO.playGameSFX(10);
			} else {
				c_AUDIO.playGameSFX(4);
			}
		}

		sc_ANIM.Animate_Sequence(false, true, false, false);

	}
	
	/// <summary>
	/// opt 3 restores normal play after an ad pause and then handles the drop as opt 1. Reaching
	/// hs_pass with a positive score ends the match. Otherwise the score is submitted globally,
	/// reset to 0 and play goes on: opt 1 drops the single ball again and opt 2 reshuffles IDs and
	/// resets both doubles balls.
	/// </summary>
	public void Should_Game_End(int opt) {
		
		if(opt == 3) {
			
			Time.timeScale = 1f;
			Game_Paused = false;
			Game_IsActive = true;
			Menu_IsActive = false;
			Temporary_Control_Disable = false;
			Should_Game_End(1);
			
		} else {

			if(Game_Score >= hs_pass && Game_Score > 0) {
			
				Check_After_End_Match();
			
			} else {
			
				scoreList_ANIM.Set_Game_Score_Global(user_name_string, Game_Score);
			
				Game_Score = 0;
				GS_Display.text = "0"+Game_Score;
			
				if(opt == 1) {
				
					if(PROFESSIONAL_Mode) {
						
						// In professional mode the ball drops from x 0; otherwise its x is random
						// in -2..2, both at height 2.
						_TheBall_class[0].Drop_Bomb(new Vector3(0f, 2f, 0f));
						PRO_RESET_ACTIVATED = false;
						
					} else {
						
						_TheBall_class[0].Drop_Bomb(new Vector3(Random.Range(-2f, 2f), 2f, 0f));
					
					}
				
				} else if(opt == 2) {

					DOUBLES_BALL_Hit = new bool[2];

					if(UnityEngine.Random.Range(0, 100) > 50) {

						_TheBall_class[0].DOUBLES_BALL_ID = 0;
						_TheBall_class[1].DOUBLES_BALL_ID = 1;

					} else {

						_TheBall_class[0].DOUBLES_BALL_ID = 1;
						_TheBall_class[1].DOUBLES_BALL_ID = 0;

					}

					_TheBall_class[0].Reset_Ball(true);
					_TheBall_class[1].Reset_Ball(true);

				}
			}
		}
	}
	
	/// <summary>
	/// Moves the balls each frame and treats a Y of -10 or less as a fall. In doubles each fallen
	/// ball calls Should_Game_End(2), so two balls falling in one frame call it twice.
	/// </summary>
	void _TheBall_Track() {
		
		if (DOUBLES_Mode == false) {
			
			_TheBall_class[0].ball_movement();
		
			float _ball_position_y = _TheBall_class[0].CURRENT_Y;
		
			if(_ball_position_y <= -10f) {
				
				PRO_RESET_ACTIVATED = true;

				// Without activation and when c_ADS says an ad is due, play freezes and the ad is
				// shown; Should_Game_End(3) resets these flags later.
				if(is_activated == false) {
				
					if(c_ADS.show_ad) {
				
						Game_IsActive = false;
						Menu_IsActive = true;
				
						Game_Paused = true;
						Temporary_Control_Disable = true;
				
						c_ADS.display_ad(true);
				
					} else {
						Should_Game_End(1);
					}
				} else {
					Should_Game_End(1);
				}
				
			}
			
	
		} else {
			
			_TheBall_class[0].ball_movement();
			_TheBall_class[1].ball_movement();
			
			for(int i=0; i<_TheBall_total; i++) {
				
				float _ball_position_y = _TheBall_class[i].CURRENT_Y;
			
				if(_ball_position_y <= -10f) {
					
					Should_Game_End(2);
	
				}
			}
			
		}
	}
	
	/// <summary>
	/// Turns input into the pendulum direction, then eases all five joints toward it and moves the
	/// theme-specific paddle parts.
	/// </summary>
	void Controls() {
		
		if (Input.GetMouseButtonDown(0)) {
			if (Tap_Controls == false) {
				// Swipe mode stores the press's world X from m_CAM; only the X axis is used.
				first_touch_X_Point = m_CAM.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0f, 0f)).x;
				first_touch = true;
			} else if (first_touch == false) {

					// Tap mode flips the direction once per press and clears the hint; first_touch
					// stays set until the button is released.
					first_touch = true;
					
					Mini_Tut_Active = false;
					
					if (fake_leftkey) {
					
						fake_rightkey = true;
						fake_leftkey = false;
						
					} else if (fake_rightkey) {
					
						fake_leftkey = true;
						fake_rightkey = false;
					
					}
			}
		} else if (Input.GetMouseButtonUp(0)) {
			first_touch = false;
		}
		
		if (Tap_Controls == false && first_touch) {
			
			float _input_point = m_CAM.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0f, 0f)).x;
			
			// A drag of over 0.25 world units sets the direction toward the drag and ends
			// tracking, so a new press is needed to swipe again.
			if(Mathf.Abs(first_touch_X_Point - _input_point) > .25f) {

				Mini_Tut_Active = false;

				fake_leftkey = false;
				fake_rightkey = false;
					
				if (first_touch_X_Point < _input_point) {
					fake_rightkey = true;
				} else {
					fake_leftkey = true;
				}

				first_touch = false;
			}
		}
		
		// accel moves 9 units per second; at 60 fps that is about 0.15 per frame, so swinging from
		// -1 to 1 takes about 13 frames.
		if (fake_leftkey) {
			accel -= Time_Delta * 9f;
		} else if (fake_rightkey) {
			accel += Time_Delta * 9f;
		}

		float ease_amt = 1f;
		
		if(PROFESSIONAL_Mode) {
			ease_amt = 1.3f;
		}
		
		accel = Mathf.Clamp(accel, -1f, 1f);

		// Each joint closes a fraction Time_Delta*r_speed*ease_amt of its gap per frame: about
		// 0.067 for joint 0 at 60 fps, and about 0.217 for joint 4 in professional mode.
		for (int x = 0; x < 5; x++) {
			accel_ease[x] = Mathf.Lerp(accel_ease[x], accel, Time_Delta * r_speed[x] * ease_amt);
			
			_swivle_angle[x] = r_angle[x] * accel_ease[x];
			swivle[x].localEulerAngles = new Vector3(0f, 0f, _swivle_angle[x]);
			
			if(x == 4 && This_Theme_Index == 2) {
				special_PEND.localEulerAngles = new Vector3(0f, 0f, _swivle_angle[x] * -1f);
			}
		}
		
		// Theme 10 spins its shapes at 360, 180 and 1 degree per second.
		if(This_Theme_Index == 10) {
			
			special_PEND_SS.Rotate(0f, 0f, (360f * Time_Delta));
			ss_Pendulum.Rotate(0f, 0f, (180f * Time_Delta));
			ss_Background.Rotate(0f, 0f, (1f * Time_Delta));
			
		}
	}
	
	/// <summary>
	/// Slides the hint in over 0.35 s, loops it until Mini_Tut_Active is cleared, then slides it
	/// out. Its WaitForSeconds calls use scaled time, so the hint nearly stops while the game is
	/// paused at timeScale 0.0001.
	/// </summary>
	IEnumerator Mini_Tutorial() {

		float a_f = 0f;
		
		if(Tap_Controls) {

			Mini_Tut_Display.text = "> TAP <";
			Mini_Tut_Display.fontSize = 64;

			Mini_Tut_Txt_Trans.localPosition = new Vector3(0f, 0f, -.1f);
		
		} else {
		
			Mini_Tut_Display.fontSize = 82;
			
			// Swipe mode shows an arrow text and offset chosen by the current direction.
			if(fake_leftkey) {
			
				Mini_Tut_Display.text = ">>>>";
				Mini_Tut_Txt_Trans.localPosition = new Vector3(-1f, 0f, -.1f);
			
			} else if(fake_rightkey) {
			
				Mini_Tut_Display.text = "<<<<";
				Mini_Tut_Txt_Trans.localPosition = new Vector3(1f, 0f, -.1f);
			
			}
			
		}
		
		while(a_f < 1f) {
			a_f += Time_Delta / .35f;

			float easing = a_f * a_f * (3 - 2 * a_f);
			
			if(Tap_Controls) {
				Mini_Tut_Txt_Group.localPosition = Vector3.Lerp (new Vector3(0f, -3f, 0f), new Vector3(0f, 0f, 0f), easing);
			} else {
				
				if(fake_leftkey) {
					Mini_Tut_Txt_Group.localPosition = Vector3.Lerp (new Vector3(-6f, 0f, 0f), new Vector3(0f, 0f, 0f), easing);
				} else if(fake_rightkey) {
					Mini_Tut_Txt_Group.localPosition = Vector3.Lerp (new Vector3(6f, 0f, 0f), new Vector3(0f, 0f, 0f), easing);
				}
				
			}
			
			yield return null;
		}
		
		float a_f2 = 0f;
		
		while(Mini_Tut_Active) {
			
			// Tap mode blinks the text 0.2 s on and 0.2 s off; swipe mode sweeps the arrow across
			// over 0.65 s and then waits 0.25 s.
			if(Tap_Controls) {
				
				Mini_Tut_Display.text = "> TAP <";
				
				yield return new WaitForSeconds(.2f);
				
				Mini_Tut_Display.text = string.Empty;
				
				yield return new WaitForSeconds(.2f);
				
			} else {
				
				if(a_f2 < 1f) {
					
					a_f2 += Time_Delta / .65f;

					float easing = a_f2 * a_f2 * (3 - 2 * a_f2);

					if(fake_leftkey) {
						Mini_Tut_Txt_Trans.localPosition = Vector3.Lerp (new Vector3(-1f, 0f, -.1f), new Vector3(1f, 0f, -.1f), easing);
					} else if(fake_rightkey) {
						Mini_Tut_Txt_Trans.localPosition = Vector3.Lerp (new Vector3(1f, 0f, -.1f), new Vector3(-1f, 0f, -.1f), easing);
					}
					
				} else {
					
					a_f2 = 0f;
					
					yield return new WaitForSeconds(.25f);
					
				}

				yield return null;
				
			}
		}

		a_f = 0f;
		
		while(a_f < 1f) {
			a_f += Time_Delta / .35f;

			float easing = a_f * a_f * (3 - 2 * a_f);
			
			if(Tap_Controls) {
				Mini_Tut_Txt_Group.localPosition = Vector3.Lerp (new Vector3(0f, 0f, 0f), new Vector3(0f, -3f, 0f), easing);
			} else {
				
				if(fake_leftkey) {
					Mini_Tut_Txt_Group.localPosition = Vector3.Lerp (new Vector3(0f, 0f, 0f), new Vector3(-6f, 0f, 0f), easing);
				} else if(fake_rightkey) {
					Mini_Tut_Txt_Group.localPosition = Vector3.Lerp (new Vector3(0f, 0f, 0f), new Vector3(6f, 0f, 0f), easing);
				}
				
			}
			
			yield return null;
		}
		
		// Parks the group at x 10, off-screen on the right, and clears the text.
		Mini_Tut_Txt_Group.localPosition = new Vector3(10f, 0f, 0f);
		Mini_Tut_Display.text = string.Empty;
		StopCoroutine("Mini_Tutorial");

		
	}
	
	/// <summary>
	/// Picks a new theme-10 shape different from the current one by drawing again on a repeat, so
	/// from shape 1 the result is 0 or 2; it applies the textures and scale and returns the index.
	/// </summary>
	public int ss_Switch_Shape() {
		
		int r = UnityEngine.Random.Range(0, 3);
		
		while (r == ss_INDEX)
		{
			r = UnityEngine.Random.Range(0, 3);
		}
		
		ss_INDEX = r;
		
		ss_bg_mat.mainTexture = ss_bg_texture[ss_INDEX];
		ss_pivot_mat.mainTexture = ss_pivot_texture[ss_INDEX];
		ss_pend_mat.mainTexture = ss_pend_texture[ss_INDEX];
		
		ss_Pendulum.localScale = ss_pend_scale[ss_INDEX];
		
		special_PEND_SS.localScale = ss_pend_scale[ss_INDEX];
		
		return r;
	}
	
	/// <summary>
	/// Shows "00" only when g_mode matches last_mode.
	/// </summary>
	public void clear_Display(int g_mode) {
		
		if(g_mode == last_mode) {
			GS_Display.text = "00";
		}
	}

	/// <summary>
	/// Main loop started at the end of Adjust_Gameview; every branch yields once per frame.
	/// </summary>
	IEnumerator c_Update() {
		
		while(true){
			
			// In professional mode, except theme 2, the camera rises after a ball above 3.1: ball
			// Y 5.1 gives a target of (5.1-3.1)*0.5 = 1.0. The background camera moves at 0.3 of
			// that height; other modes bring both cameras back to zero.
			if(PROFESSIONAL_Mode == true && This_Theme_Index != 2) {
				
				float _ball_position_y = _TheBall_class[0].CURRENT_Y;
				
				if(_ball_position_y > 3.1f && PRO_RESET_ACTIVATED == false) {
				
					float new_y = (_TheBall_class[0].CURRENT_Y - 3.1f) * .5f;
					
					g_CAM_Transform.localPosition = Vector3.Lerp(g_CAM_Transform.localPosition, new Vector3(0f, new_y, 0f), Time_Delta * .5f);
				
				} else {
				
					g_CAM_Transform.localPosition = Vector3.Lerp(g_CAM_Transform.localPosition, Vector3.zero, Time_Delta * 2f);
					
				}
				
				float g_p_y = g_CAM_Transform.localPosition.y * .3f;
				b_CAM_Transform.localPosition = new Vector3(0f, g_p_y, 0f);
				
			} else {
				
				g_CAM_Transform.localPosition = Vector3.Lerp(g_CAM_Transform.localPosition, Vector3.zero, Time_Delta * 10f);
				b_CAM_Transform.localPosition = g_CAM_Transform.localPosition;
			
			}
			
			// Taps are tested against layer 9 only, within 20 units of m_CAM; the hit object's tag
			// picks the action. The keyboard branch replaces this while a new name is typed.
			if(Input.GetMouseButtonDown(0) && user_name_entry == false) {

				RaycastHit thisCast;
				
				if(Physics.Raycast(m_CAM.ScreenPointToRay(Input.mousePosition), out thisCast, 20f, 1<<9)) {
					
					string menu_item = thisCast.transform.tag;
					
					if(menu_item == "m_play") {
						if(Menu_IsActive == true) {
							
							c_AUDIO.playGameSFX(2);
							
							_menu_ANIM[main_menu_index].Animate_Sequence(false);

							select_game = true;
							select_scores = false;
							
							DOUBLES_Mode = false;
							PROFESSIONAL_Mode = false;

							// Activated players choose a mode in section 10; others go straight to
							// the plain mode, load its tables and open section 7.
							if(is_activated) {
								
								Menu_Section_Index_Current = 10;
								_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
								
							} else {
								
								c_ADS.trigger_ad_timer();
								
								mode_Display.localScale = new Vector3(0f, 0f, 0f);
								mode_Text.text = "PENDULUM";
								last_mode = 0;
								
								_TheBall_class[0].is_DOUBLES_Mode = false;
								_TheBall_class[0].is_PROFESSIONAL_Mode = false;
								
								hs_index = scoreList_ANIM.High_Index_N;
								hs_pass = scoreList_ANIM.Pass_Mark_N;
								hs_list = scoreList_ANIM.High_Scores_N;
		
								Menu_Section_Index_Current = 7;
								_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
								
							}
							
						}
					}
					
					// Starts a match under the saved name; m_new below opens the keyboard for a
					// name used in this match only.
					if(menu_item == "m_default") {
						if(Menu_IsActive == true) {
							
							Mini_Tut_Active = true;
							
							c_AUDIO.stop_music_duing_game(true);

							c_AUDIO.playGameSFX(2);

							Initializationg_Of_All();
							
							Menu_IsActive = false;

							user_name_string = user_name_default;

							sc_ANIM.Animate_Sequence(true, false, true, false);

							_menu_ANIM[7].Animate_Sequence(false);
							_menu_ANIM[8].Animate_Sequence(true);
						}
					}
					
					if(menu_item == "m_new") {
						if(Menu_IsActive == true) {
							
							Mini_Tut_Active = true;
							
							c_AUDIO.stop_music_duing_game(true);

							c_AUDIO.playGameSFX(2);

							Initializationg_Of_All();
							
							Menu_IsActive = false;
							
							user_name_string = string.Empty;
							
							User_Name_Entery_Display.text = "New Player Name";
							User_Name_Entry_Anim.Animate_Sequence(true);
							this_keyboard = TouchScreenKeyboard.Open(string.Empty);
							user_name_entry = true;
							
							_menu_ANIM[7].Animate_Sequence(false);
							_menu_ANIM[8].Animate_Sequence(true);
						}
					} else if(menu_item == "m_retry") {
						if(Menu_IsActive == true) {
							
							c_AUDIO.stop_music_duing_game(true);
							
							c_AUDIO.playGameSFX(2);

							Initializationg_Of_All();

							_menu_ANIM[8].Animate_Sequence(true);
			
							Menu_IsActive = false;

							sc_ANIM.Animate_Sequence(true, false, true, false);

							_menu_ANIM[6].Animate_Sequence(false);	
					
							if(!is_activated)
								c_ADS.trigger_ad_timer();
						}
					} else if(menu_item == "m_screenshot") {
						if(Menu_IsActive == true) {
							StartCoroutine("Take_Screenshot");
						}
					} else if(menu_item == "m_rate") {
						if(Menu_IsActive == true) {
							c_ADS.rate_game();
						}
					} else if(menu_item == "m_scores") {
						if(Menu_IsActive == true) {
							
							c_AUDIO.playGameSFX(2);
							_menu_ANIM[main_menu_index].Animate_Sequence(false);
							
							select_game = false;
							select_scores = true;
							
							// Without activation the scores open straight to the plain-mode list
							// with its label hidden; activated players choose a mode in section 10
							// first.
							if(!is_activated) {

								score_label_group.localScale = Vector3.zero;
								
								_menu_ANIM[12].Animate_Sequence(true);
								
								Menu_Section_Index_Current = 2;
								_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
								sc_ANIM.Animate_Sequence(true, false, false, true);
								
								score_display_flip = 1;
								Score_Button_Display.text = "Weekly";
								scoreList_ANIM.Reset_Score_List();
								scoreList_ANIM.Setup_Score_Display_Text(0);
								scoreList_ANIM.Show_Score_List(0);
								
							} else {
								
								Menu_Section_Index_Current = 10;
								_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
								
							}
						}
					} else if(menu_item == "m_select_NORMAL" || menu_item == "m_select_PRO" || menu_item == "m_select_DOUBLES") {
						if(Menu_IsActive == true) {
							c_AUDIO.playGameSFX(2);
							_menu_ANIM[10].Animate_Sequence(false);
							
							// select_game and select_scores, set by m_play and m_scores, decide
							// whether this tap starts a mode or shows its score list.
							if(select_game) {
								
								PROFESSIONAL_Mode = false;
								DOUBLES_Mode = false;
								
								_TheBall_class[0].is_PROFESSIONAL_Mode = false;
								_TheBall_class[1].is_PROFESSIONAL_Mode = false;
								
								_TheBall_class[0].is_DOUBLES_Mode = false;
								_TheBall_class[1].is_DOUBLES_Mode = false;
								
								if(menu_item == "m_select_DOUBLES") {
									
									mode_Display.localScale = new Vector3(1f, 1f, 1f);
									mode_Text.text = "DOUBLES";
									last_mode = 2;
									
									DOUBLES_Mode = true;
									_TheBall_class[0].is_DOUBLES_Mode = true;
									_TheBall_class[1].is_DOUBLES_Mode = true;
									
									// Values 51..99 give ball 0 ID 0, and 0..50 give it ID 1.
									if(UnityEngine.Random.Range(0, 100) > 50) {
										_TheBall_class[0].DOUBLES_BALL_ID = 0;
										_TheBall_class[1].DOUBLES_BALL_ID = 1;
									} else {
										_TheBall_class[0].DOUBLES_BALL_ID = 1;
										_TheBall_class[1].DOUBLES_BALL_ID = 0;
									}
									
									hs_index = scoreList_ANIM.High_Index_D;
									hs_pass = scoreList_ANIM.Pass_Mark_D;
									hs_list = scoreList_ANIM.High_Scores_D;
									
								} else {
									
									_TheBall_class[0].is_DOUBLES_Mode = false;
									
									if(menu_item == "m_select_NORMAL") {
										
										mode_Display.localScale = new Vector3(0f, 0f, 0f);
										mode_Text.text = "PENDULUM";
										last_mode = 0;
										hs_index = scoreList_ANIM.High_Index_N;
										hs_pass = scoreList_ANIM.Pass_Mark_N;
										hs_list = scoreList_ANIM.High_Scores_N;
										
									} else {
										
										mode_Display.localScale = new Vector3(1f, 1f, 1f);
										mode_Text.text = "REFLEX";
										last_mode = 1;
										PROFESSIONAL_Mode = true;
										
										// Only ball 0 gets the professional flag, since that mode
										// uses a single ball.
										_TheBall_class[0].is_PROFESSIONAL_Mode = true;
										
										hs_index = scoreList_ANIM.High_Index_P;
										hs_pass = scoreList_ANIM.Pass_Mark_P;
										hs_list = scoreList_ANIM.High_Scores_P;
										
									}
								}
		
								c_AUDIO.playGameSFX(2);

								Menu_Section_Index_Current = 7;
								_menu_ANIM[7].Animate_Sequence(true);
				
							} else if(select_scores) {
								
								score_label_group.localScale = new Vector3(1f, 1f, 1f);
								
								Menu_Section_Index_Current = 2;
								_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
								sc_ANIM.Animate_Sequence(true, false, false, true);
								
								score_display_flip = 1;
								Score_Button_Display.text = "Weekly";
								
								_menu_ANIM[12].Animate_Sequence(true);
								
								scoreList_ANIM.Reset_Score_List();

								if(menu_item == "m_select_NORMAL") {
									
									score_label_tag.text = "NORMAL";

									scoreList_ANIM.Setup_Score_Display_Text(0);
									
								} else if (menu_item == "m_select_PRO") {
									
									score_label_tag.text = "REFLEX";

									scoreList_ANIM.Setup_Score_Display_Text(1);

								} else if (menu_item == "m_select_DOUBLES") {
									
									score_label_tag.text = "DOUBLES";

									scoreList_ANIM.Setup_Score_Display_Text(2);
									
								}

								scoreList_ANIM.Show_Score_List(0);

							}
							
						}
					} else if(menu_item == "m_score_lock") {
						if(Menu_IsActive == true) {
							c_AUDIO.playGameSFX(2);
							
							// Cycles the list on each tap: state 1 shows list 1 as All Time, state
							// 2 shows list 2 as Local, and state 3 shows list 3 as Weekly,
							// toggling section 12 at the ends.
							if(score_display_flip == 1) {
								_menu_ANIM[12].Animate_Sequence(false);
								score_display_flip = 2;
								scoreList_ANIM.Show_Score_List(1);
								Score_Button_Display.text = "All Time";
							} else if(score_display_flip == 2) {
								score_display_flip = 3;
								scoreList_ANIM.Show_Score_List(2);
								Score_Button_Display.text = "Local";
							} else if(score_display_flip == 3) {
								_menu_ANIM[12].Animate_Sequence(true);
								score_display_flip = 1;
								scoreList_ANIM.Show_Score_List(3);
								Score_Button_Display.text = "Weekly";
							}
						}
					} else if(menu_item == "m_score_clear") {
							
							c_AUDIO.playGameSFX(18);
							scoreList_ANIM.clear_score_list();
					} else if(menu_item == "m_sound") {
						if(Menu_IsActive == true) {
							if(c_AUDIO.stop_audio) {
								c_AUDIO.Stop_Start_Music(false);
								c_AUDIO.playGameSFX(2);
								// Themes 10 and 3 use lower-case labels, here and for every sound
								// and control label below.
								if(This_Theme_Index == 10 || This_Theme_Index == 3) {
									sound_sfx_text[0].text = sound_sfx_text[1].text = "sound: on";
								} else {
									sound_sfx_text[0].text = sound_sfx_text[1].text = "SOUND: ON";
								}
							} else {
								c_AUDIO.Stop_Start_Music(true);
								if(This_Theme_Index == 10 || This_Theme_Index == 3) {
									sound_sfx_text[0].text = sound_sfx_text[1].text = "sound: off";
								} else {
									sound_sfx_text[0].text = sound_sfx_text[1].text = "SOUND: OFF";
								}
							}
						}
					} else if(menu_item == "m_control") {
						if(Menu_IsActive == true) {
							
							if(Tap_Controls == true) {
								
								c_AUDIO.playGameSFX(2);

								Tap_Controls = false;
								if(This_Theme_Index == 10 || This_Theme_Index == 3) {
									control_scheme_display[0].text = control_scheme_display[1].text = "control: swipe";
								} else {
									control_scheme_display[0].text = control_scheme_display[1].text = "CONTROL: SWIPE";
								}
							} else {

								c_AUDIO.playGameSFX(3);
								
								Tap_Controls = true;

								if(This_Theme_Index == 10 || This_Theme_Index == 3) {
									control_scheme_display[0].text = control_scheme_display[1].text = "control: tap";
								} else {
									control_scheme_display[0].text = control_scheme_display[1].text = "CONTROL: TAP";
								}
							}
						}
					} else if(menu_item == "m_quit") {
						if(Menu_IsActive == true) {
							c_AUDIO.playGameSFX(2);

							_menu_ANIM[main_menu_index].Animate_Sequence(false);
							
							Menu_Section_Index_Current = 4;
							_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
						}
					} else if(menu_item == "m_quit_YES") {
						if(Menu_IsActive == true) {
							Application.Quit();
						}
					} else if(menu_item == "m_more") {
						if(Menu_IsActive == true) {
							c_AUDIO.playGameSFX(2);
							
							sc_ANIM.Animate_Sequence(true, false, false, true);
							
							_menu_ANIM[main_menu_index].Animate_Sequence(false);
							
							Menu_Section_Index_Current = more_menu_index;
							
							if(!is_activated) {
								ios_Ads.ad_state(false);
							}
							
							// Starts the slide show, which m_back stops when leaving section 5 or
							// 11.
							StartCoroutine("features_slideShow");
							
							_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
						}
					} else if(menu_item == "m_more_PURCHASE") {
						if(Menu_IsActive == true) {
								
							// Records which store action to run; anim_onoff_notification_hud
							// performs it one second after the notice appears.
							iap_button = 0;
							
							c_IAP.iAP_button = true;
							display_notification_hud();
						}
					} else if(menu_item == "m_more_RESTORE") {
						if(Menu_IsActive == true) {

							iap_button = 1;
							
							c_IAP.iAP_button = true;
							display_notification_hud();
						}
					} else if(menu_item == "m_themes") {
						if(Menu_IsActive == true) {
							c_AUDIO.playGameSFX(2);
							
							sc_ANIM.Animate_Sequence(true, false, false, true);
							
							_menu_ANIM[main_menu_index].Animate_Sequence(false);
							
							Menu_Section_Index_Current = 3;
							_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
						}
					} else if(menu_item == "m_themes_sel") {
						if(Menu_IsActive == true) {
							
							int pre_theme = This_Theme_Index;
							
							Theme_Select t_sel = thisCast.transform.gameObject.GetComponent<Theme_Select>();
							
							// Re-selecting the current theme does nothing. Otherwise the old
							// theme's enhancements are removed and Set_Colour returns the new
							// index, which drives the ball type, camera size, shadows, labels and
							// paddle, and is saved under data_2.
							if(pre_theme != t_sel.Theme_Index) {
								
								c_AUDIO.playGameSFX(2);
								
								_theme[This_Theme_Index].Set_Enhancements(false);
								
								This_Theme_Index = t_sel.Set_Colour(true);
								
								if(_theme[This_Theme_Index].enhanced_Ball) {
									int b_id = _theme[This_Theme_Index].enhanced_Ball_ID;
									
									_TheBall_class[0].Set_Ball_Type(b_id);
									_TheBall_class[1].Set_Ball_Type(b_id);
								} else {
									_TheBall_class[0].Set_Ball_Type(999);
									_TheBall_class[1].Set_Ball_Type(999);
								}
								
								if(This_Theme_Index == 2 && wall_equal_edge) {
									g_CAM.orthographicSize = 5.1f;
								} else {
									g_CAM.orthographicSize = current_Cam_Size;
								}
								
								if(This_Theme_Index == 2) {
									for(int i=0; i<2; i++) {
										_Blocker_Class[i].blocker_Shadow.localScale = new Vector3(1f, 1f, 1f);
									}
								} else {
									for(int i=0; i<2; i++) {
										_Blocker_Class[i].blocker_Shadow.localScale = Vector3.zero;
									}
								}
								
								if(c_AUDIO.stop_audio) {
									
									if(This_Theme_Index == 10 || This_Theme_Index == 3) {
										sound_sfx_text[0].text = sound_sfx_text[1].text = "sound: off";
									} else {
										sound_sfx_text[0].text = sound_sfx_text[1].text = "SOUND: OFF";
									}
									
								} else {
									
									if(This_Theme_Index == 10 || This_Theme_Index == 3) {
										sound_sfx_text[0].text = sound_sfx_text[1].text = "sound: on";
									} else {
										sound_sfx_text[0].text = sound_sfx_text[1].text = "SOUND: ON";
									}
									
								}
								
								if(Tap_Controls == true) {
									
									if(This_Theme_Index == 10 || This_Theme_Index == 3) {
										control_scheme_display[0].text = control_scheme_display[1].text = "control: tap";
									} else {
										control_scheme_display[0].text = control_scheme_display[1].text = "CONTROL: TAP";
									}

								} else {
									
									if(This_Theme_Index == 10 || This_Theme_Index == 3) {
										control_scheme_display[0].text = control_scheme_display[1].text = "control: swipe";
									} else {
										control_scheme_display[0].text = control_scheme_display[1].text = "CONTROL: SWIPE";
									}

								}
			
								if(_theme[This_Theme_Index].enhanced_Paddle) {
									
									if(This_Theme_Index == 2 || This_Theme_Index == 10) {
										
										paddle_ring.localScale = Vector3.zero;
										regular_PEND.localScale = Vector3.zero;
										special_PEND.localScale = new Vector3(1f, 1f, 1f);
										
										if(This_Theme_Index == 2) {
											
											special_PEND_SS.localScale = Vector3.zero;
											special_PEND_HECTI.localScale = new Vector3(1f, 1f, 1f);
											
										} else {
											
											ss_INDEX = UnityEngine.Random.Range(0, 3);
											ss_bg_mat.mainTexture = ss_bg_texture[ss_INDEX];
											ss_pivot_mat.mainTexture = ss_pivot_texture[ss_INDEX];
											ss_pend_mat.mainTexture = ss_pend_texture[ss_INDEX];
											
											ss_Background.localScale = new Vector3(1f, 1f, 1f);
											ss_Pendulum.localScale = ss_pend_scale[ss_INDEX];
											
											special_PEND_SS.localScale = ss_pend_scale[ss_INDEX];
											special_PEND_HECTI.localScale = Vector3.zero;
											
										}
										
									} else {
										
										paddle_ring.localScale = new Vector3(1f, 1f, 1f);
										regular_PEND.localScale = new Vector3(1f, 1f, 1f);
										special_PEND.localScale = Vector3.zero;
										
										ss_Background.localScale = Vector3.zero;
										ss_Pendulum.localScale = Vector3.zero;
										
										special_PEND_SS.localScale = Vector3.zero;
										special_PEND_HECTI.localScale = Vector3.zero;
										
									}
									
								} else {
									
									paddle_ring.localScale = Vector3.zero;
									regular_PEND.localScale = new Vector3(1f, 1f, 1f);
									special_PEND.localScale = Vector3.zero;
									
									ss_Background.localScale = Vector3.zero;
									ss_Pendulum.localScale = Vector3.zero;
									
									special_PEND_SS.localScale = Vector3.zero;
									special_PEND_HECTI.localScale = Vector3.zero;
									
								}

								Theme_Name_Display.text = t_sel.Theme_Name;
								PlayerPrefs.SetInt("data_2", This_Theme_Index);
							}
						}
					} else if(menu_item == "m_pause") {
						if(Game_IsActive == true) {
							
							if(is_activated == false) {
								
								c_ADS.Quick_Disable(true);
								
							}
							
							Mini_Tut_Txt_Group.localScale = Vector3.zero;
							
							c_AUDIO.playGameSFX(3);
							
							Game_IsActive = false;
							Menu_IsActive = true;
							
							// Pauses by setting timeScale to 0.0001 rather than 0, so
							// Time_Delta-driven motion and scaled waits nearly stop.
							Time.timeScale = 0.0001f;
							Game_Paused = true;
							Temporary_Control_Disable = true;
							
							_menu_ANIM[8].Animate_Sequence(false);
					
							Menu_Section_Index_Current = 9;
							_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
						}
					} else if(menu_item == "m_resume") {
						if(Menu_IsActive == true) {
							
							if(is_activated == false) {
								
								c_ADS.Quick_Disable(false);
								
							}
							
							Mini_Tut_Txt_Group.localScale = new Vector3(1f, 1f, 1f);
							
							c_AUDIO.playGameSFX(2);

							Time.timeScale = 1f;
							Game_Paused = false;
							Game_IsActive = true;
							Menu_IsActive = false;
							
							// Closes the pause section, reopens section 8 and restarts the ad
							// timer for players without activation.
							_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(false);
					
							Menu_Section_Index_Current = 8;
							_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
							
							if(!is_activated) {
								c_ADS.trigger_ad_timer();
							}
						}
					} else if(menu_item == "m_ad_close") {
						if(Menu_IsActive == true) {
							c_ADS.display_ad(false);
							c_AUDIO.playGameSFX(3);
						}
					} else if(menu_item == "m_ad_link") {
						if(Menu_IsActive == true) {
							c_AUDIO.playGameSFX(2);
							c_ADS.open_link();
						}
					} else if(menu_item == "m_back") {
						if(Menu_IsActive == true) {
							c_AUDIO.playGameSFX(3);
							
							// Backing out of the pause section ends the match; Match_Quit is set
							// only when no points were scored.
							if(Menu_Section_Index_Current == 9) {
								_menu_ANIM[9].Animate_Sequence(false);
								Time.timeScale = 1f;
								
								if(is_activated == false) {
									c_ADS.Quick_Disable(false);
								}
								
								if(Game_Score > 0) {
									Match_Quit = false;
								} else {
									Match_Quit = true;
								}
								
								Mini_Tut_Active = false;
								Check_After_End_Match();
							} else {
								
								if(Menu_Section_Index_Current == 2 || Menu_Section_Index_Current == 3 || Menu_Section_Index_Current == 5 || Menu_Section_Index_Current == 11 ) {
									sc_ANIM.Animate_Sequence(true, false, false, true);
									
									if(Menu_Section_Index_Current == 5 || Menu_Section_Index_Current == 11) {
										StopCoroutine("features_slideShow");
										if(!is_activated) {
											ios_Ads.ad_state(true);
										}
									}
									
									if(Menu_Section_Index_Current == 2) {
										_menu_ANIM[12].Animate_Sequence(false);
									}
								}
								
								_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(false);

								// Activated players return from sections 2 and 7 to mode selection
								// in section 10; every other section returns to the main menu.
								if(is_activated) {
									
									if(Menu_Section_Index_Current == 2 || Menu_Section_Index_Current == 7) {
										Menu_Section_Index_Current = 10;
									} else {
										Menu_Section_Index_Current = main_menu_index;
									}
									
								} else {
									
									Menu_Section_Index_Current = main_menu_index;
									
								}
								
								_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
							}
						}
					}
				}
			} else if(user_name_entry && this_keyboard != null) {
				
				// A confirmed non-empty name becomes the saved default; an empty one, or a cancel,
				// uses Player for this match without saving it.
				if (this_keyboard.done || (!this_keyboard.active && !this_keyboard.wasCanceled)) {
						
					if(user_name_string == string.Empty) {
						user_name_string = "Player";
					} else {
						user_name_default = user_name_string;
						PlayerPrefs.SetString("data_1", user_name_default);
						User_Name_Default_Display.text = user_name_default;
					}
					
					sc_ANIM.Animate_Sequence(true, false, true, false);
					User_Name_Entry_Anim.Animate_Sequence(false);
					
					this_keyboard.active = false;
					user_name_entry = false;
					
				} else if(this_keyboard.wasCanceled) {
				
					user_name_string = "Player";
					
					sc_ANIM.Animate_Sequence(true, false, true, false);
					User_Name_Entry_Anim.Animate_Sequence(false);
					
					this_keyboard.active = false;
					
					user_name_entry = false;
					
				} else if(this_keyboard.active) {
					
					// Same 20-character cap and filtering as first-run entry, applied to the match
					// name.
					int string_length = this_keyboard.text.Length;

					if(string_length <= 20) {
					
						if (this_keyboard.text.Length != user_name_string.Length) {
							
							user_name_string = username_entry_check(this_keyboard.text);
							
							this_keyboard.text = user_name_string;
							
						}
						
						if(user_name_string != string.Empty) {
							User_Name_Entery_Display.text = user_name_string;
						} else {
							User_Name_Entery_Display.text = "New Player Name";
						}
					
					} else {
					
						this_keyboard.text = user_name_string;

					}

				}
			}
			
			if(Menu_Item_Touched == false) {
				
				if(Game_IsActive) {
				
					// Runs input and ball tracking only while controls are enabled; when they are
					// disabled but play is not paused, the flag is cleared and play resumes next
					// frame.
					if(Temporary_Control_Disable == false) {
		
						Controls();
						
						_TheBall_Track();
						
					} else if(Game_Paused == false) {
						
						if (Temporary_Control_Disable == true) {
							Temporary_Control_Disable = false;
						}
							
					} 
				}
			}

			yield return null;

		}
	}
	
	/// <summary>
	/// Keeps only ASCII letters, digits, underscore, space and period, in order. For example "Al!ce
	/// 9" becomes "Alce 9", and empty input returns empty.
	/// </summary>
	string username_entry_check(string str_parse) {
		
		string str_new = string.Empty;
		
		for (int i = 0; i < str_parse.Length; i++) {
		
			char a = 'A';
			char a_ = 'a';
            char _0 = '0';
            bool found_flag = false;
		
			for(int ii = 0; ii < 26; ii++) {
				
				if (str_parse[i] == a || str_parse[i] == a_) {
					found_flag = true;
				}
				
				a++;
				a_++;
			}
            
            if (found_flag == false) {
                for (int ii = 0; ii < 10; ii++) {
                    if (str_parse[i] == _0) {
                        found_flag = true;
                    }
                    _0++;
                }
            }
		
			if (found_flag == false) {
				if (str_parse[i] == '_' || str_parse[i] == ' ' || str_parse[i] == '.') {

					found_flag = true;				
				}
			}
			
			if (found_flag) {
				str_new += str_parse[i];
			}
		
		}

		return str_new;

	}
	
	/// <summary>
	/// Captures a framed shot and hands it to the share call with a score message. It must run in a
	/// coroutine because ReadPixels needs the WaitForEndOfFrame before it.
	/// </summary>
	IEnumerator Take_Screenshot() {
		
		bool adjustingview = true;

		// Grows the menu camera from size 5 by 0.0001 per pass, within one frame, until world X
		// 3.2 at depth 15 fits on screen; the background camera copies the size.
		m_CAM.orthographicSize = 5f;

		while(adjustingview) {
			
			if(Screen.width > m_CAM.WorldToScreenPoint(new Vector3(3.2f, 0f, 15f)).x) {
			
				adjustingview = false;
				
				print("Screen shot view Adjusted = "+m_CAM.WorldToScreenPoint(new Vector3(3.2f, 0f, 15f)).x);
				
			} else {
			
				m_CAM.orthographicSize += 0.0001f;
				bg_CAM.orthographicSize = m_CAM.orthographicSize;
			}
		}
		
		Time.timeScale = 0.0001f;
		
		frame_trans.localScale = new Vector3(1f, 1f, 1f);
		menu_trans.localScale = new Vector3(0f, 0f, 0f);
		
		frame_sig.text = user_name_string;

		// The background camera is lowered by 3.5, except for themes 6 and 1.
		if(This_Theme_Index != 6 && This_Theme_Index != 1) {
			b_CAM.localPosition = new Vector3(0f, -3.5f, -10f);
		}

		c_AUDIO.playGameSFX(15);	
		yield return null;	
		
		yield return new WaitForEndOfFrame();

		// The capture rectangle spans the screen positions of the two sy_point and two sx_point
		// markers, with sizes truncated to whole pixels.
		float y_start = m_CAM.WorldToScreenPoint(sy_point[0].position).y;
		float y_end = m_CAM.WorldToScreenPoint(sy_point[1].position).y;
		
		float x_start = m_CAM.WorldToScreenPoint(sx_point[0].position).x;
		float x_end = m_CAM.WorldToScreenPoint(sx_point[1].position).x;
		
		float s_width = Mathf.Abs(x_start - x_end);
		float s_height = Mathf.Abs(y_start - y_end);

		Texture2D ScreenShot_Tex = new Texture2D((int) s_width, (int) s_height);
		ScreenShot_Tex.ReadPixels(new Rect(x_start, y_start, s_width, s_height), 0, 0);
		
		// Scaled time runs at timeScale per real second, so waiting 1.75*0.0001 scaled seconds
		// holds the frame on screen for about 1.75 real seconds.
		yield return new WaitForSeconds(1.75f * Time.timeScale);

		m_CAM.orthographicSize = 5f;
		bg_CAM.orthographicSize = m_CAM.orthographicSize;
		
		Time.timeScale = 1f;
		
		frame_trans.localScale = new Vector3(0f, 0f, 0f);
		menu_trans.localScale = new Vector3(1f, 1f, 1f);
		
		b_CAM.localPosition = new Vector3(0f, 0f, -10f);
		
		yield return new WaitForEndOfFrame();

		string final_message = string.Empty;
				
		if (last_mode == 0) {
			
			// The message names the mode from last_mode and adds the best score only when hs_index
			// is above 0 and the match score is below it.
			if (hs_index > 0 && Game_Score < hs_list[hs_index]) {
				final_message = "I just scored "+Game_Score+". My highest score is "+hs_list[hs_index]+". Take the #PendulumChallenge!";
			} else {   
				final_message = "I just scored "+Game_Score+". Take the #PendulumChallenge!";  
			}
		} else if (last_mode == 1) {

			if (hs_index > 0 && Game_Score < hs_list[hs_index]) {
				final_message = "I just scored "+Game_Score+" in #ReflexMode. My highest score is "+hs_list[hs_index]+". Take the #PendulumChallenge!";
			} else {   
				final_message = "I just scored "+Game_Score+" in #ReflexMode. Take the #PendulumChallenge!";  
			}
		} else if (last_mode == 2) {

			if (hs_index > 0 && Game_Score < hs_list[hs_index]) {
				final_message = "I just scored "+Game_Score+" in #DoublesMode. My highest score is "+hs_list[hs_index]+". Take the #PendulumChallenge!";
			} else {   
				final_message = "I just scored "+Game_Score+" in #DoublesMode. Take the #PendulumChallenge!";  
			}
		}

		SPShareUtility.ShareMedia("Share Caption", final_message, ScreenShot_Tex);

		// Destroys the texture straight after handing it to the share call.
		Destroy(ScreenShot_Tex);
	}
	
	/// <summary>
	/// Rotates the first four sprites of mm_Slide on both renderers until stopped; multiplying by
	/// timeScale keeps the interval near 2.35 real seconds even while paused.
	/// </summary>
	IEnumerator features_slideShow() {
		
		int si = 0;
		
		while(true) {
			mm_SpriteRend.sprite = mm_Slide[si];
			mm_SpriteRend_ios.sprite = mm_Slide[si];
			
			si++;
			if (si == 4) {
				si = 0;
			}
			
			yield return new WaitForSeconds(2.35f * Time.timeScale);

		}
	}
	
	/// <summary>
	/// Shows the wait notice, turns off the More menu's touch sensor and restarts the notice
	/// coroutine in state 0, which starts the store action.
	/// </summary>
	void display_notification_hud() {
		
		anim_state = 0;
		
		status_text.text = "Hold on....";

		_menu_ANIM[more_menu_index].Sensor_Switch(false);
		
		noti_anim.Animate_Sequence(true);

		StopCoroutine("anim_onoff_notification_hud");
		StartCoroutine("anim_onoff_notification_hud");
		
	}
	
	/// <summary>
	/// State 0 starts the purchase or restore after one real second; state 1 shows the result for
	/// 1.25 s, then closes the open section and returns to the main menu; state 2 shows the restore
	/// notice for 2.25 s.
	/// </summary>
	IEnumerator anim_onoff_notification_hud() {
		
		if(anim_state == 1) {
			
			if(iap_state == 0) {
				
				status_text.text = "Full Game Unlocked!";
				
			} else if(iap_state == 1) {
				
				status_text.text = "Something went wrong...";
				
			}
			
			yield return new WaitForSeconds(1.25f * Time.timeScale);

			sc_ANIM.Animate_Sequence(true, false, false, true);
			
			noti_anim.Animate_Sequence(false);

			_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(false);
			
			Menu_Section_Index_Current = main_menu_index;
			_menu_ANIM[Menu_Section_Index_Current].Animate_Sequence(true);
			
		} else if (anim_state == 0) {
			
			yield return new WaitForSeconds(1f * Time.timeScale);
			
			if(iap_button == 0) {
				c_IAP.BuyNonConsumable();
			} else if(iap_button == 1) {
				c_IAP.RestorePurchases();
			}
			
		} else if(anim_state == 2) {
			
			noti2_anim.Animate_Sequence(true);
			
			yield return new WaitForSeconds(2.25f * Time.timeScale);
			
			noti2_anim.Animate_Sequence(false);
		}
		
	}
	
	/// <summary>
	/// Store result callback: success writes an activation value to data_00, switches the menu
	/// index and hides the ad banner; either way state 1 shows the result.
	/// </summary>
	public void full_active(bool opt) {
		
		anim_state = 1;
		iap_state = 1;
		
		if(opt == true) {
			
			PlayerPrefs.SetInt("data_00", UnityEngine.Random.Range(10000, 99999));
			main_menu_index = 1;
			iap_state = 0;
			is_activated = true;
			ios_Ads.ad_state(false);
			
		}
		
		StopCoroutine("anim_onoff_notification_hud");
		StartCoroutine("anim_onoff_notification_hud");
		
	}
	
	/// <summary>
	/// Activates without a notice; game_autorestore is read only once in Adjust_Gameview, after the
	/// intro, so the restore notice shows only if this runs before then.
	/// </summary>
	public void full_active_AUTO() {
		
		PlayerPrefs.SetInt("data_00", UnityEngine.Random.Range(10000, 99999));
		main_menu_index = 1;
		iap_state = 0;
		is_activated = true;
		ios_Ads.ad_state(false);
		
		game_autorestore = true;
		
	}
	
	/// <summary>
	/// Caches timing for the frame. Unity runs Update before it resumes coroutines that yielded
	/// null, so c_Update and Controls read this frame's values.
	/// </summary>
	void Update() {
		
		Time_Delta = Time.deltaTime;
		
		Time_Fraction_Delta = Time.deltaTime * ( 1 / Time.timeScale);

		Time_Real = Time.realtimeSinceStartup;
		
	}
}
