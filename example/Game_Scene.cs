// The host's part: builds the game scene in code, as Unity would load it from the scene file, with
// every object the scripts find or are handed, and blank placeholders for the art. Tests reuse it.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the game's objects in code when the scene called Name loads. Load resets the player and
/// hooks Loaded, and Loaded calls Build. Build creates the Manager object first, then the cameras,
/// audio, menus, HUD, score boards, play field, balls, blockers, ads and themes, and writes each
/// into the fields of Manager_Game and the other scripts. Build is public, so another loader such
/// as Helpers can build the game beside its own objects.
/// </summary>
public static class Game_Scene {
	public const string Name = "Game";

	/// <summary>
	/// Shaders are looked up by name once, when the class is first used. All three go to each
	/// Theme_Select in Theme, and colour is the shader of each material that Mat makes.
	/// </summary>
	static readonly Shader colour = Shader.Find("Unlit/Color"), alpha = Shader.Find("Unlit/Transparent"), texture = Shader.Find("Unlit/Texture");
	/// <summary>
	/// Indexed by theme index in Theme. Its 11 names match the 11 theme sensors that Build hands to
	/// Theme, so an index above 10 would throw.
	/// </summary>
	static readonly string[] theme_names = { "Classic", "Mono", "Cube", "Lower", "Ocean", "Forest", "Film", "Candy", "Steel", "Dusk", "Shapes" };

	/// <summary>Empties the player and loads the game scene, with the random numbers seeded.</summary>
	public static void Load(int seed) {
		// The player is reset before the scene loads, so the new scene starts from the given seed.
		Player.Reset(seed);
		// Removing the handler before adding it keeps a single subscription when Load is called
		// more than once. Without this, each reload would run Build once per earlier call.
		SceneManager.sceneLoaded -= Loaded;
		SceneManager.sceneLoaded += Loaded;
		// The objects are not built here; Build runs from the sceneLoaded callback once the scene
		// named Name has loaded.
		SceneManager.LoadScene(Name);
	}

	static void Loaded(Scene scene, LoadSceneMode mode) {
		// Loaded stays subscribed, so loading another scene does nothing here, while loading Name
		// again rebuilds everything.
		if (scene.name == Name) { Build(); }
	}

	/// <summary>
	/// SetParent with worldPositionStays false makes x, y, z local to the parent. A null parent
	/// puts the object at the scene root, where they are world coordinates.
	/// </summary>
	static Transform Obj(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) {
		Transform t = new GameObject(name).transform;
		t.SetParent(parent, false);
		t.localPosition = new Vector3(x, y, z);
		return t;
	}
	/// <summary>
	/// Makes a new named object that holds just one component of type T, and returns that
	/// component.
	/// </summary>
	static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) where T : Component =>
		Obj(name, parent, x, y, z).gameObject.AddComponent<T>();
	/// <summary>
	/// The child is always named "text"; Label_Of later finds such children by their TextMesh.
	/// </summary>
	static TextMesh Text(Transform parent, string text, float y = 0f) {
		TextMesh t = Add<TextMesh>("text", parent, 0f, y);
		t.text = text;
		return t;
	}
	/// <summary>
	/// Calls make once for each index from 0 to n - 1, so each element is a separate object. An n
	/// of 0 gives an empty array.
	/// </summary>
	static T[] Many<T>(int n, System.Func<int, T> make) => Enumerable.Range(0, n).Select(make).ToArray();
	/// <summary>
	/// Each call makes a new material with a grey of the given shade; for example, 0.2 gives a dark
	/// grey and the default 1 gives white.
	/// </summary>
	static Material Mat(float shade = 1f) => new Material(colour) { color = new Color(shade, shade, shade) };
	static Texture[] Tex(int n) => Many<Texture>(n, i => new Texture2D(4, 4));
	static Sprite[] Sprites(int n) => Many(n, i => new Sprite());

	/// <summary>A menu of items from y = top down, each on its own moving element with a tagged sensor and a label.</summary>
	static Menu_Animation Menu(string name, Transform parent, float top, params string[] tags) {
		Menu_Animation m = Add<Menu_Animation>(name, parent);
		// A menu with no tags still gets one moving element. name_entry, notification and restored
		// rely on that element 0 to carry their text.
		int n = System.Math.Max(tags.Length, 1);
		m.material_M = Mat();
		m.total_moving_M = n;
		// Item i sits 0.6 below the one before it. For main (top 3, 8 tags), item 0 is at y 3,
		// item 1 at 2.4, and item 7 at 3 - 4.2 = -1.2. The on position has x 0 and the off
		// position x 25.
		m.mov_ON_M = Many(n, i => new Vector3(0f, top - 0.6f * i, 0f));
		m.move_OFF_M = Many(n, i => new Vector3(25f, top - 0.6f * i, 0f));
		// Elements are created at x 25, the x of their move_OFF_M positions, so each menu starts
		// in its off pose.
		m.moving_Element_M = Many(n, i => Obj(name + "_" + i, m.transform, 25f, top - 0.6f * i));
		// With no tags, has_Sensors is false and the sensor array is empty.
		m.has_Sensors = tags.Length > 0;
		m.total_Sensors = tags.Length;
		m.menu_item_Sensor = Many(tags.Length, i => {
			// Each sensor is a child of moving element i, so it travels with its item. Its tag is
			// what Commands' "tap <tag>" matches.
			BoxCollider box = Add<BoxCollider>(tags[i], m.moving_Element_M[i]);
			box.size = new Vector3(2.4f, 0.5f, 0.2f);
			box.gameObject.layer = 9;
			box.gameObject.tag = tags[i];
			// The label drops the tag's first two characters: "m_play" reads "PLAY" and
			// "m_quit_YES" reads "QUIT_YES".
			Text(box.transform, tags[i].Substring(2).ToUpper());
			return box;
		});
		return m;
	}
	/// <summary>
	/// Needs the menu to have at least i + 1 tags; otherwise the sensor index throws.
	/// </summary>
	static TextMesh Label(Menu_Animation m, int i) => Label_Of(m.menu_item_Sensor[i]);

	public static void Build() {
		// Commands.Show finds this object by the name "Manager", and so does Blocker_Script, so
		// the name must not change.
		Manager_Game game = new GameObject("Manager").AddComponent<Manager_Game>();
		game.gameObject.AddComponent<TRIGS_LAW>();

		// Cameras: the menu camera is Camera.main.
		game.all_Cam = Obj("all_Cam", null);
		game.g_CAM_Transform = Obj("g_CAM_Transform", game.all_Cam);
		// Each camera sits 10 units toward -z from its parent. Objects placed at z 5, 6 or 8 below
		// are therefore farther away than those at z 0.
		game.g_CAM = Add<Camera>("g_CAM", game.g_CAM_Transform, 0f, 0f, -10f);
		game.b_CAM_Transform = Obj("b_CAM_Transform", game.all_Cam);
		game.bg_CAM = Add<Camera>("bg_CAM", game.b_CAM_Transform, 0f, 0f, -10f);
		// b_CAM is the background camera's own transform, while b_CAM_Transform is its parent.
		game.b_CAM = game.bg_CAM.transform;
		game.m_CAM = Add<Camera>("m_CAM", null, 0f, 0f, -10f);
		game.m_CAM.tag = "MainCamera";
		game.cam_shot = Obj("cam_shot", null);

		// Sound: 1 music track and 19 effects.
		ManagerAudio audio = game.c_AUDIO = Add<ManagerAudio>("Audio", null);
		audio.has_BG_MUSIC = true;
		audio.totalAudio_BG = 1;
		audio.music_vol = new[] { 0.65f };
		audio.backgroundClips = new[] { new AudioClip() };
		audio.has_GAME_SFX = true;
		audio.totalGameSFX = 19;
		audio.gameSFXClips = Many(19, i => new AudioClip());
		audio.audio_vol = Many(19, i => 0.8f);
		audio.audio_pitch = Many(19, i => 1f);
		// Only effects 0 and 1 are flagged for random pitch. Each per-effect array has 19 entries,
		// to match totalGameSFX.
		audio.audio_rand_pitch = Many(19, i => i < 2);

		// Menus, all under menu_trans.
		game.menu_trans = Obj("menus", null);
		Transform menus = game.menu_trans;
		string[] main = { "m_play", "m_scores", "m_themes", "m_sound", "m_control", "m_more", "m_rate", "m_quit" };
		// Commands.Show walks indices 0 to total_menu - 1 of _menu_ANIM, so this count must match
		// the 13 menus listed next.
		game.total_menu = 13;
		// The position in this array is the menu index used below: 0 main, 1 main_full, 2 boards,
		// 3 themes, 5 more, 7 play, 11 more_ios. Themes holds 11 theme sensors followed by m_back
		// at index 11.
		game._menu_ANIM = new[] {
			Menu("main", menus, 3f, main),
			Menu("main_full", menus, 3f, main.Where(t => t != "m_more").ToArray()),
			Menu("boards", menus, 3.6f, "m_score_lock", "m_back"),
			Menu("themes", menus, 3.6f, Enumerable.Repeat("m_themes_sel", 11).Append("m_back").ToArray()),
			Menu("quit", menus, 1f, "m_quit_YES", "m_back"),
			Menu("more", menus, 1f, "m_more_PURCHASE", "m_more_RESTORE", "m_back"),
			Menu("after", menus, -1f, "m_retry", "m_screenshot", "m_back"),
			Menu("play", menus, 1f, "m_default", "m_new", "m_back"),
			Menu("in_game", menus, 3.2f, "m_pause"),
			Menu("pause", menus, 1f, "m_resume", "m_back"),
			Menu("modes", menus, 1.6f, "m_select_NORMAL", "m_select_PRO", "m_select_DOUBLES", "m_back"),
			Menu("more_ios", menus, 1f, "m_more_PURCHASE", "m_more_RESTORE", "m_back"),
			Menu("local_board", menus, -4f, "m_score_clear"),
		};
		Menu_Animation[] m = game._menu_ANIM;
		// Index 3 is m_sound and index 4 is m_control in both main menus. main_full drops only
		// m_more, which comes after them at index 5, so the indices line up.
		game.sound_sfx_text = new[] { Label(m[0], 3), Label(m[1], 3) };
		game.control_scheme_display = new[] { Label(m[0], 4), Label(m[1], 4) };
		// Index 0 of the board menu is the m_score_lock item.
		game.Score_Button_Display = Label(m[2], 0);
		// The score label group hangs 0.6 below the board menu's second element, the m_back item.
		game.score_label_group = Obj("score_label", m[2].moving_Element_M[1], 0f, -0.6f);
		game.score_label_tag = Text(game.score_label_group, "NORMAL");
		// The theme name sits 0.6 above the first item of the themes menu.
		game.Theme_Name_Display = Text(m[3].moving_Element_M[0], string.Empty, 0.6f);
		game.User_Name_Default_Display = Text(m[7].moving_Element_M[0], string.Empty, 0.3f);
		game.mm_SpriteRend = Add<SpriteRenderer>("slides", m[5].moving_Element_M[0], 0f, 1.5f);
		game.mm_SpriteRend_ios = Add<SpriteRenderer>("slides", m[11].moving_Element_M[0], 0f, 1.5f);
		game.mm_Slide = Sprites(4);
		// Menus made after the array are not in _menu_ANIM, so total_menu and Commands.Show leave
		// them out.
		game.User_Name_Entry_Anim = Menu("name_entry", menus, 0f);
		game.User_Name_Entery_Display = Text(game.User_Name_Entry_Anim.moving_Element_M[0], string.Empty);
		game.noti_anim = Menu("notification", menus, -2f);
		game.status_text = Text(game.noti_anim.moving_Element_M[0], string.Empty);
		game.noti2_anim = Menu("restored", menus, -2.6f);
		Text(game.noti2_anim.moving_Element_M[0], "Purchase Restored");

		// Title, in-game score and target.
		Score_Title_Anims title = game.sc_ANIM = Add<Score_Title_Anims>("Score_Title", null);
		title.material_M = Mat(0.9f);
		title.material_G = Mat(0.2f);
		title.score_mat = Mat();
		title.total_moving_M = 2;
		// The two title elements sit at y 2.5 and 2.0 and leave to x -10. The three HUD elements
		// below sit at y 0, -0.5 and -1.0 and leave to x 10.
		title.mov_ON_M = Many(2, i => new Vector3(0f, 2.5f - 0.5f * i, 0f));
		title.move_OFF_M = Many(2, i => new Vector3(-10f, 2.5f - 0.5f * i, 0f));
		title.moving_Element_M = Many(2, i => Obj("title_" + i, title.transform));
		title.total_moving_G = 3;
		title.mov_ON_G = Many(3, i => new Vector3(0f, -0.5f * i, 0f));
		title.move_OFF_G = Many(3, i => new Vector3(10f, -0.5f * i, 0f));
		title.moving_Element_G = Many(3, i => Obj("hud_" + i, title.transform));
		title.score_trans = Obj("score", title.transform);
		// Starts as "00"; Commands.Show prints this text as the score.
		game.GS_Display = Text(title.score_trans, "00");
		game.GS_Target_Display = Text(title.moving_Element_G[0], "-");
		game.mode_Display = Obj("mode", title.moving_Element_G[1]);
		game.mode_Text = Text(game.mode_Display, string.Empty);
		Target_Swiper swiper = game.GS_Swipe = Add<Target_Swiper>("Target_Swiper", title.transform);
		swiper.total_moving_M = 1;
		swiper.mov_ON_M = new[] { new Vector3(1.5f, 0f, 0f) };
		swiper.move_OFF_M = new[] { new Vector3(-10f, 0f, 0f) };
		swiper.moving_Element_M = new[] { Obj("target_swipe", swiper.transform) };

		// Score boards: 10 rows on each of the local, all time and weekly boards, the lowest score at the
		// bottom, on the board menu's first element, so that they leave with it.
		Score_Display_Anim boards = game.scoreList_ANIM = Add<Score_Display_Anim>("Score_Display", m[2].moving_Element_M[0], 0f, -3.6f);
		// Each board starts from x -10, the x of move_pos_left.
		boards.total_moving = 10;
		// Row i sits at y -1.6 + 0.45i, so row 0 is at -1.6 and row 9 at 2.45, all relative to the
		// boards object, which is itself 3.6 below the element.
		boards.mov_pos_middle = Many(10, i => new Vector3(0f, -1.6f + 0.45f * i, 0f));
		boards.move_pos_left = Many(10, i => new Vector3(-10f, -1.6f + 0.45f * i, 0f));
		boards.move_pos_right = Many(10, i => new Vector3(10f, -1.6f + 0.45f * i, 0f));
		boards.moving_Element_L = Many(10, i => Obj("local_" + i, boards.transform, -10f));
		boards.moving_Element_A = Many(10, i => Obj("alltime_" + i, boards.transform, -10f));
		boards.moving_Element_W = Many(10, i => Obj("weekly_" + i, boards.transform, -10f));
		boards.score_disp_L = Many(10, i => Text(boards.moving_Element_L[i], string.Empty));
		boards.score_disp_A = Many(10, i => Text(boards.moving_Element_A[i], string.Empty));
		boards.score_disp_W = Many(10, i => Text(boards.moving_Element_W[i], string.Empty));

		// Intro, screenshot frame, tutorial, countdown.
		game.intro_trans = Obj("intro", null);
		game.frame_trans = Obj("frame", null);
		game.frame_sig = Text(game.frame_trans, string.Empty, -3f);
		game.sy_point = new[] { Obj("sy_0", null, 0f, -2.2f), Obj("sy_1", null, 0f, 2.2f) };
		game.sx_point = new[] { Obj("sx_0", null, -2.5f), Obj("sx_1", null, 2.5f) };
		// The tutorial group starts at x -10 and y -1.
		game.Mini_Tut_Txt_Group = Obj("tutorial", null, -10f, -1f);
		game.Mini_Tut_Txt_Trans = Obj("tutorial_text", game.Mini_Tut_Txt_Group);
		game.Mini_Tut_Display = Text(game.Mini_Tut_Txt_Trans, string.Empty);
		game.cnt_ANIM = Add<Countdown_Script>("Countdown", null, 0f, 0.5f);
		game.cnt_ANIM.cnt_Display = Text(game.cnt_ANIM.transform, string.Empty);
		// Matches the two materials on the next line.
		game.total_GUI_Mat = 2;
		game._GUI_Mat = Many(2, i => Mat());

		// The play field: 5 swivels pivot at the bottom of the game camera's view; swivel 4 carries the
		// pendulum, whose head, 3 units up, is the paddle. The pivot faces the camera from behind, so that
		// the paddle swings the way the player swipes.
		Transform pivot = Obj("pivot", null, 0f, -4.8f);
		// A 180° turn about y maps local x to world -x, so a child at local x 1 sits at world x
		// -1.
		pivot.localEulerAngles = new Vector3(0f, 180f, 0f);
		// All five swivels share the pivot's position, and only swivle[4] is given the pendulum.
		game.swivle = Many(5, i => Obj("swivle_" + i, pivot));
		Pendulum_Anims pend = game._ThePend_class = Add<Pendulum_Anims>("Pendulum", game.swivle[4]);
		pend.material_G = Mat();
		pend.total_moving_G = 1;
		pend.mov_ON_G = new[] { new Vector3(0f, 3f, 0f) };
		pend.move_OFF_G = new[] { new Vector3(0f, -3f, 0f) };
		// The paddle starts at local y -3, its move_OFF_G position; mov_ON_G puts it at +3.
		Transform paddle = Obj("paddle", pend.transform, 0f, -3f);
		pend.moving_Element_G = new[] { paddle };
		// All four chain links start at the pendulum's origin.
		pend.chain_element = Many(4, i => Obj("chain_" + i, pend.transform));
		pend.anim_Swiv = Obj("anim_swiv", paddle);
		pend.anim_Ring = Obj("anim_ring", paddle);
		pend.spec_ring = Obj("spec_ring", paddle);
		pend.normal_Ring = Obj("normal_ring", paddle);
		pend.hecti_Ring = Obj("cube_ring", paddle);
		// The cube shadow and goals sit at the root rather than under the paddle, so they do not
		// move with the swing.
		pend.hecticube_shadow = Obj("cube_shadow", null);
		pend.hecticube_goals = Obj("cube_goals", null);
		game.paddle_ring = Obj("paddle_ring", paddle);
		game.regular_PEND = Obj("regular", paddle);
		game.special_PEND = Obj("special", paddle);
		game.special_PEND_HECTI = Obj("special_cube", game.special_PEND);
		game.special_PEND_SS = Obj("special_shapes", game.special_PEND);
		// At z 5 this sits behind objects at z 0 as the cameras see them.
		game.ss_Background = Obj("shapes_background", null, 0f, 0f, 5f);
		game.ss_Pendulum = Obj("shapes_pendulum", paddle);
		game.ss_bg_mat = Mat();
		game.ss_pend_mat = Mat();
		game.ss_pivot_mat = Mat();
		game.ss_bg_texture = Tex(3);
		game.ss_pend_texture = Tex(3);
		game.ss_pivot_texture = Tex(3);

		// Balls and blockers.
		game._TheBall_total = 2;
		// _TheBall_total must match the two balls made here. Commands.Show reads ball 0 and its
		// paddle_trans.
		game._TheBall_class = Many(2, i => Ball(i, paddle, audio));
		game._TheTarget_total = 2;
		game._Blocker_Class = Many(2, i => {
			// Blocker 0 sits at x -1.4 and blocker 1 at x 1.4, both at y 0.5.
			Blocker_Script b = Add<Blocker_Script>("Blocker_" + i, null, i == 0 ? -1.4f : 1.4f, 0.5f);
			b.anim_Blocker = Obj("look", b.transform);
			b.blocker_Shadow = Obj("shadow", b.anim_Blocker);
			return b;
		});

		// Ads, banner and store.
		_iAD banner = game.ios_Ads = Add<_iAD>("Banner", null);
		// The ads script sits on the banner's own object. Commands.Show reads its banner_shown.
		banner.g_ADs = banner.gameObject.AddComponent<GoogleMobileAdsDemoScript>();
		AD_Manager ads = game.c_ADS = Add<AD_Manager>("Ads", null);
		ads.ios_Ads = banner;
		ads.is_Android = true;
		// The ad menu, with close and link sensors, is made outside _menu_ANIM and is not counted
		// in total_menu.
		ads.ad_Anims = Menu("ad", menus, -3.2f, "m_ad_close", "m_ad_link");
		// Both promotion groups hang 4 above the ad menu's first element and share it.
		ads.hecti_ad_group = Obj("promotion_0", ads.ad_Anims.moving_Element_M[0], 0f, 4f);
		ads.hecti_renderer = Add<SpriteRenderer>("slide", ads.hecti_ad_group);
		ads.hecti_bg = Add<SpriteRenderer>("background", ads.hecti_ad_group);
		ads.hecti_slides = 3;
		ads.hecti_Slide = Sprites(3);
		// Only the red part changes: colour 0 is (0, 0.3, 0.5) and colour 2 is (0.4, 0.3, 0.5).
		ads.hecti_bg_color = Many(3, i => new Color(0.2f * i, 0.3f, 0.5f));
		ads.sot_ad_group = Obj("promotion_1", ads.ad_Anims.moving_Element_M[0], 0f, 4f);
		ads.sot_renderer = Add<SpriteRenderer>("slide", ads.sot_ad_group);
		ads.sot_slides = 2;
		ads.sot_Slide = Sprites(2);
		ads.store_button = Add<SpriteRenderer>("store_button", ads.ad_Anims.moving_Element_M[1]);
		ads.button_sprite = Sprites(2);
		ads.win_mod_share = Obj("share", null);
		ads.win_mod_rate = Obj("rate", null);
		game.c_IAP = Add<Purchaser>("IAP", null);

		// Themes: one Theme_Select on each theme sensor.
		Material[] palette = Many(4, i => Mat());
		// Takes the labels of both main menus except sound and control: 6 from main's 8 items and
		// 5 from main_full's 7, which gives 11 captions.
		TextMesh[] captions = new[] { 0, 1 }.SelectMany(k => m[k].menu_item_Sensor)
			.Where(s => s.tag != "m_sound" && s.tag != "m_control").Select(Label_Of).ToArray();
		// The backdrop sits at z 8, behind the play field, and starts with palette[0].
		MeshRenderer backdrop = Add<MeshRenderer>("backdrop", null, 0f, 0f, 8f);
		backdrop.sharedMaterial = palette[0];
		Transform mask = Obj("mask", null);
		// Theme_Select goes onto the first 11 sensors of the themes menu, leaving out m_back at
		// index 11. All eleven share the same palette, captions, backdrop and mask.
		game._theme = Many(11, i => Theme(m[3].menu_item_Sensor[i].gameObject.AddComponent<Theme_Select>(), i, palette, title.score_mat, captions, backdrop, mask));
	}

	static Ball_Phys Ball(int n, Transform paddle, ManagerAudio audio) {
		// Each ball starts at y 10, and each gets its own Rigidbody.
		Ball_Phys b = Add<Ball_Phys>("Ball_" + n, null, 0f, 10f);
		b.c_AUDIO = audio;
		b.this_phys = b.gameObject.AddComponent<Rigidbody>();
		b.paddle_trans = paddle;
		b.anim_Ball = Obj("anim_ball", b.transform);
		b.anim_Ring = Obj("anim_ring", b.transform);
		b.normal_Ring = Obj("normal_ring", b.transform);
		b.ball_NORMAL = Obj("normal", b.anim_Ball);
		b.ball_SPECIAL = Obj("special", b.anim_Ball);
		b.unique_ball_total = 7;
		b.unique_ball = Many(7, i => Obj("skin_" + i, b.ball_SPECIAL));
		// Each of the seven skins gets a particle system, a trail, a shadow trail and a ring. The
		// bool arrays flag which ones count: particles on 1 and 4, trails on 0, 4 and 6, a dynamic
		// trail on 3, and rings on 2 and 5.
		b.unique_hasparticle = Many(7, i => i == 1 || i == 4);
		b.unique_ParticleSystem = Many(7, i => b.unique_ball[i].gameObject.AddComponent<ParticleSystem>());
		b.unique_HasTrail = Many(7, i => i == 0 || i == 4 || i == 6);
		b.unique_TrailRenderer = Many(7, i => b.unique_ball[i].gameObject.AddComponent<TrailRenderer>());
		b.unique_HasDynaTrail = Many(7, i => i == 3);
		b.unique_ShadowTrailRenderer = Many(7, i => Add<TrailRenderer>("shadow_trail", b.unique_ball[i]));
		b.unique_HasRIng = Many(7, i => i == 2 || i == 5);
		b.unique_Ring = Many(7, i => Obj("ring", b.unique_ball[i]));
		b.HecticubeShadow = Obj("cube_shadow", b.transform);
		b.Hecti_ShadowRotate = Obj("cube_shadow_rotate", b.HecticubeShadow);
		// Edge i goes to a corner of a 0.6 square: 0 at (-0.3, -0.3), 1 at (-0.3, 0.3), 2 at (0.3,
		// -0.3), 3 at (0.3, 0.3).
		b.Hecti_edges = Many(4, i => Obj("edge", b.ball_SPECIAL, i < 2 ? -0.3f : 0.3f, i % 2 == 0 ? -0.3f : 0.3f));
		b.Hecti_ShowEdge = Many(4, i => Obj("edge_shadow", b.Hecti_ShadowRotate));
		b.Hecti_ShadowFlip = Many(4, i => Obj("edge_flip", b.Hecti_ShowEdge[i]));
		b.ss_Ball = Mat();
		b.ss_ball_texture = Tex(3);
		return b;
	}

	static Theme_Select Theme(Theme_Select t, int i, Material[] palette, Material score, TextMesh[] captions, MeshRenderer backdrop, Transform mask) {
		t.Theme_Index = i;
		t.Theme_Name = theme_names[i];
		// t sits on a sensor, so this overwrites that sensor's label, "THEMES_SEL" from Menu, with
		// the theme's name; theme 0 reads "CLASSIC".
		Label_Of(t).text = theme_names[i].ToUpper();
		t.unlit_Colour = colour;
		t.unlit_Alpha = alpha;
		t.unlit_Texture = texture;
		t.total_mat = palette.Length;
		t.all_mats = palette;
		t.Score_Mat = score;
		t.total_Mesh = 1;
		t.obj_Mesh = new[] { backdrop };
		// The mesh and mask kill flags are true only for theme 1.
		t.kill_Mesh = new[] { i == 1 };
		t.total_Mask = 1;
		t.obj_Mask = new[] { mask };
		t.kill_Mask = new[] { i == 1 };
		// All caps is turned off only for themes 3 and 10.
		t.kill_AllCaps = i == 3 || i == 10;
		t.total_Type = captions.Length;
		t.menu_type = captions;
		// One entry in each material group, and each index array points at entry 0. The four ind
		// fields share a single array.
		t.bg_ttl = t.prim_ttl = t.scnd_ttl = t.tert_ttl = 1;
		t.bg_mat = new[] { palette[0] };
		t.prim_mat = new[] { palette[1] };
		t.scnd_mat = new[] { palette[2] };
		t.tert_mat = new[] { palette[3] };
		t.bg_ind = t.prim_ind = t.scnd_ind = t.tert_ind = new[] { 0 };
		// Each colour has one channel that grows with i; theme 5's background, for example, is
		// (0.5, 0.1, 0.2).
		t.clr_Background = new[] { new Color(0.1f * i, 0.1f, 0.2f) };
		t.clr_Primary = new[] { new Color(0.9f, 0.08f * i, 0.1f) };
		t.clr_Secondary = new[] { new Color(0.2f, 0.9f, 0.07f * i) };
		t.clr_Tertiary = new[] { new Color(0.05f * i, 0.5f, 0.9f) };
		t.enhanced_Ball = i == 2 || i == 7 || i == 10;
		// The ID is 2 for theme 2 and 6 for theme 7; every other theme, theme 10 included, gets 5.
		t.enhanced_Ball_ID = i == 2 ? 2 : (i == 7 ? 6 : 5);
		t.enhanced_Paddle = i == 2 || i == 10;
		if (i == 4) {
			t.enhanced_BG = true;
			// Only theme 4 gets an animated background. It is made at the root at z 6, not under
			// the theme sensor.
			Enhanced_Theme e = t.e_background = Add<Enhanced_Theme>("waves", null, 0f, 0f, 6f);
			e.sprite_R = e.gameObject.AddComponent<SpriteRenderer>();
			e.anim_eligable = true;
			e.anim_Trans_Time = 0.6f;
			e.total_items = 2;
			e.i_Trans = Many(2, k => Obj("wave_" + k, e.transform));
			e.i_Scale = e.i_Rotate = e.i_Move = new[] { true, true };
			// Wave 1 starts 0.3 after wave 0, and wave k ends 1 + k above its start.
			e.i_Delay_val = new[] { 0f, 0.3f };
			e.i_Start_Rot = e.i_Start_Mve = Many(2, k => Vector3.zero);
			e.i_End_Rot = Many(2, k => new Vector3(0f, 0f, 15f));
			e.i_Start_Scl = Many(2, k => new Vector3(0.5f, 0.5f, 1f));
			e.i_End_Scl = Many(2, k => Vector3.one);
			e.i_End_Mve = Many(2, k => new Vector3(0f, 1f + k, 0f));
		}
		if (i == 6) {
			// Only theme 6 uses textures, animated at 12 frames a second, with its materials taken
			// from the same four-colour palette.
			t.uses_texture_shader = t.texture_animation = true;
			t.anim_fps = 12f;
			t.mat_tex_BG = palette[0];
			t.mat_tex_BG2 = t.mat_tex_Pri_Menu = t.mat_tex_Pri_Ball = palette[1];
			t.mat_tex_Sec_Menu = palette[2];
			t.mat_tex_Ter_Menu = t.mat_tex_Ter_Menu2 = t.mat_tex_Ter_Menu3 = t.mat_tex_Ter_Pend = t.mat_tex_Ter_Pend2 = t.mat_tex_Ter_Pend3 = t.mat_tex_Ter_Pend4 = palette[3];
			// A chained assignment shares one three-texture array among all five fields; the next
			// line does the same for seven more.
			t.text_BG = t.text_BG2 = t.text_Primary_Menu = t.text_Primary_Ball = t.text_Secondary_Menu = Tex(3);
			t.text_Tertiary_Menu = t.text_Tertiary_Menu2 = t.text_Tertiary_Menu3 = t.text_Tertiary_Pend = t.text_Tertiary_Pend2 = t.text_Tertiary_Pend3 = t.text_Tertiary_Pend4 = Tex(3);
		}
		return t;
	}
	/// <summary>
	/// GetComponentInChildren searches the object itself first. On a sensor it finds the "text"
	/// child that Menu added.
	/// </summary>
	static TextMesh Label_Of(Component sensor) => sensor.gameObject.GetComponentInChildren<TextMesh>();
}
