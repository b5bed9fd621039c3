/*
 * Runs a timed in-game slideshow promo. display_ad(true) nearly freezes time, disables the sensor
 * of menu animation 8 and starts custom_ad, which cycles sprites on one of two groups.
 * display_ad(false) stops the slideshow, restarts the delay_before_ad timer through
 * trigger_ad_timer, and resumes play through delay_before_resume. A showing can start only while
 * show_ad is set and ios_Ads reports no ad displayed; delay_before_ad sets show_ad 125 seconds
 * after a reset. ios_flip changes sign on every showing and picks both the iOS group and the link
 * open_link opens, while Quick_Disable pauses a showing and later restores its state.
 */
using UnityEngine;
using System.Collections;

public class AD_Manager : MonoBehaviour {
	private Manager_Game c_GAME;
	public _iAD ios_Ads;
	public bool is_IOS;
	public bool is_Android;
	public bool is_Windows;

	public int hecti_slides;
	public SpriteRenderer hecti_renderer;
	public Sprite[] hecti_Slide;
	public Transform hecti_ad_group;

	public SpriteRenderer hecti_bg;
	public Color[] hecti_bg_color;

	public int sot_slides;
	public SpriteRenderer sot_renderer;
	public Sprite[] sot_Slide;
	public Transform sot_ad_group;

	public SpriteRenderer store_button;
	public Sprite[] button_sprite;


	public bool show_ad;
	private int flip = 1;
	/// <summary>
	/// Negated on each showing; it starts at -1, so the first showing makes it 1, which selects the
	/// hecti group in custom_ad and open_link.
	/// </summary>
	private int ios_flip = -1;
	/// <summary>
	/// Copy of ios_flip taken when a showing closes through display_ad(false); Quick_Disable(false)
	/// compares the two to undo an unfinished flip.
	/// </summary>
	private int current_flip = -1;
	private bool q_Disable;
	private bool add_called;
	public Menu_Animation ad_Anims;
	/// <summary>
	/// Set when a showing ends or is refused, and consumed by trigger_ad_timer, so the timer
	/// restarts only once per reset.
	/// </summary>
	private bool reset_ad;

	public Transform win_mod_share;
	public Transform win_mod_rate;



	// Use this for initialization
	void Awake () {
		if(is_Windows) {

			win_mod_share.localPosition =  new Vector3( 0f, -200f, 0f );
			win_mod_rate.localPosition =  new Vector3( 0f, 0.6f, 0f );

		}
		else {

			win_mod_share.localPosition =  Vector3.zero;
			win_mod_rate.localPosition =  Vector3.zero;

		}

		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();

		if(is_IOS) {
			store_button.sprite =  button_sprite [0];

		}

		else if(is_Android) {
			store_button.sprite =  button_sprite [1];

		}

		// Neither branch leaves show_ad set, so no showing starts until delay_before_ad sets it.
		display_ad( false );


	}
	
	public void display_ad ( bool should_show) {
		if(show_ad && !ios_Ads.ad_displayed) {
			if(should_show) {
				if(flip == 1) {
					if(!q_Disable) {

						c_GAME._menu_ANIM[8].Sensor_Switch( false );
						// WaitForSeconds counts scaled time, so the coroutine waits multiply by
						// Time.timeScale: 1.95 × 0.0001 scaled seconds still lasts about 1.95 real
						// seconds.
						Time.timeScale =  0.0001f;

						flip = 1;
						ios_flip *= -1;

						add_called = true;
						sot_renderer.sprite = null;
						hecti_renderer.sprite = null;
						
						print("Engage");
						StartCoroutine( "custom_ad" );

					}
				}
				else {
					flip = 1;
					display_ad( true );
				}

			}
			else {

				show_ad = false;
				add_called = false;
				reset_ad = true;
				
				StopCoroutine( "custom_ad");
				ad_Anims.Animate_Sequence( false );
				
				// Marks the showing as closed normally, so Quick_Disable(false) keeps the flip.
				current_flip = ios_flip;
				
				trigger_ad_timer();
				
				StopCoroutine ("delay_before_resume");
				StartCoroutine ("delay_before_resume");
				
			}

		}
		else {
			show_ad = false;
			reset_ad = true;
			add_called = false;
			StopCoroutine( "custom_ad");
		}
	}

	public void trigger_ad_timer () {
		if(reset_ad && !is_Windows) {
			reset_ad = false;
			StopCoroutine( "delay_before_ad");
			StartCoroutine( "delay_before_ad");
		}
	}

	public void Quick_Disable ( bool opt ) {
		if(show_ad) {

			if(opt) {
				StopCoroutine( "custom_ad");
				q_Disable = true;
				ad_Anims.Reset_If_Off();


			}

			else {
				// Undoes the flip of a showing that never closed: ios_flip went from -1 to 1 while
				// current_flip stayed -1, so it returns to -1 and the next showing picks the same
				// group again.
				if(current_flip != ios_flip) {
					ios_flip *= -1;
				}

				q_Disable = false;
				c_GAME._menu_ANIM[8].Sensor_Switch( true );
				
				if(add_called) {
					add_called = false;
					c_GAME.Should_Game_End( 3 );
				}

			}
		}
	}

	public void open_link () {
		if(is_Android) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.exampledev.Hecticube&hl=en");
		}

		else if(is_IOS) {
				if(ios_flip == 1) {
					Application.OpenURL("https://itunes.apple.com/us/app/hecticube/id1000532146?mt=8");
				}

				else {
					Application.OpenURL("https://itunes.apple.com/us/app/the-substance-of-things/id975329133?mt=8");

				}
			}
	}

	IEnumerator delay_before_resume () {
		yield return new WaitForSeconds (1f * Time.timeScale);
		c_GAME._menu_ANIM[8].Sensor_Switch( true );
		c_GAME.Should_Game_End( 3 );
	}

	IEnumerator delay_before_ad () {
		show_ad =  false;
		yield return new WaitForSeconds (125f);
		show_ad =  true;

	}

	
	IEnumerator custom_ad () {
		int i_d = 0;

		sot_ad_group.localScale = new Vector3( 0f, 0f, 0f );
		hecti_ad_group.localScale = new Vector3( 0f, 0f, 0f );

		// Android always shows the hecti group; on iOS an ios_flip of 1 shows hecti and -1 shows
		// sot.
		if (ios_flip == 1 || is_Android ) {

			hecti_ad_group.localScale = new Vector3( 1f, 1f, 1f );

		} 

		else {

			sot_ad_group.localScale = new Vector3( 1f, 1f, 1f );

				}

		hecti_renderer.sprite = hecti_Slide[i_d];
		hecti_bg.color =  hecti_bg_color [i_d];
		sot_renderer.sprite = sot_Slide[i_d];
		
		ad_Anims.Animate_Sequence( true );

		yield return new WaitForSeconds (1.95f * Time.timeScale);
		
		while(true) {
			if(is_IOS) {
				if(ios_flip == 1) {
					i_d ++;
					// Wraps the index: with hecti_slides 3 it runs 1, 2, 0, 1, so hecti_Slide and
					// hecti_bg_color need at least that many entries.
					if(i_d == hecti_slides) {
						i_d = 0;
					}
					
					hecti_ad_group.localPosition = new Vector3 (0f, 0f ,0f);
					hecti_ad_group.localScale = new Vector3( 1f, 1f, 1f );
					hecti_renderer.sprite = hecti_Slide[i_d];
					hecti_bg.color =  hecti_bg_color [i_d];
				}

				else  {
					i_d ++;
					if(i_d == sot_slides) {
						i_d = 0;
					}
					
					sot_ad_group.localPosition = new Vector3 (0f, 0f ,0f);
					sot_ad_group.localScale = new Vector3( 1f, 1f, 1f );
					sot_renderer.sprite = sot_Slide[i_d];
				}
			}
			else if(is_Android ) {
				i_d ++;
				if(i_d == hecti_slides) {
					i_d = 0;
				}
				
				hecti_ad_group.localPosition = new Vector3 (0f, 0f ,0f);
				hecti_ad_group.localScale = new Vector3( 1f, 1f, 1f );
				hecti_renderer.sprite = hecti_Slide[i_d];
				hecti_bg.color =  hecti_bg_color [i_d];

			}
			yield return new WaitForSeconds (1.75f * Time.timeScale);
		}
	}
	
	/// <summary>
	/// Each platform flag that is set opens its own page, so several set flags open several links.
	/// </summary>
	public void rate_game () {
		if(is_Windows) {
			Application.OpenURL("https://www.microsoft.com/store/apps/9nblggh5ls3t");
		}

		if(is_Android) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.pendulumchallenge");
		}
		
		if(is_IOS) {
			Application.OpenURL("https://itunes.apple.com/us/app/pendulum-challenge/id1071118256?ls=1&mt=8");
		}
	}
}
