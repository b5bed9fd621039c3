// The example of the scene helpers (`dotnet run --project example -- helpers`): builds a small scene
// beside the game's (Badge_Reveal needs its Manager), uses each helper once through the player loop
// and prints what came back.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Run loads the first scene, then calls Badge, Texts, Placement and Clicks. Clicks must stay last
/// because it loads the second scene. Texts destroys the status bar, so later steps cannot use it.
/// </summary>
public static class Helpers {
	public const string First = "Helpers", Second = "Second";

	public static void Run(TextWriter o) {
		Load();
		Badge(o);
		Texts(o);
		Placement(o);
		Clicks(o);
	}

	/// <summary>Loads the first scene: the game's, with the helpers beside it.</summary>
	public static void Load() {
		// A fixed seed gives the same random numbers, and so the same printout, on each run.
		Player.Reset(1);
		SA_BackButton.firstLevel = string.Empty;
		// The same single-subscription pattern as Game_Scene.Load. Loaded handles both scenes.
		SceneManager.sceneLoaded -= Loaded;
		SceneManager.sceneLoaded += Loaded;
		SceneManager.LoadScene(First);
		// A tenth of a second of frames passes before the helpers look their objects up by name.
		Player.Run(0.1f);
	}

	/// <summary>
	/// Unlike Game_Scene's Obj, this one also sets the x scale, and z is always 0. An sx of 0
	/// flattens the object.
	/// </summary>
	static Transform Obj(string name, Transform parent, float x, float y, float sx = 1f) {
		Transform t = new GameObject(name).transform;
		t.SetParent(parent, false);
		t.localPosition = new Vector3(x, y, 0f);
		t.localScale = new Vector3(sx, 1f, 1f);
		return t;
	}
	static T Add<T>(Transform t) where T : Component => t.gameObject.AddComponent<T>();

	/// <summary>
	/// The back button is made in each scene loaded while this handler is subscribed, at (2.2,
	/// 4.4). Back_Button reads its renderer's enabled flag.
	/// </summary>
	static void Loaded(Scene scene, LoadSceneMode mode) {
		Transform back = Obj("back", null, 2.2f, 4.4f);
		Add<MeshRenderer>(back);
		Add<BoxCollider>(back);
		Add<SA_BackButton>(back);
		if (scene.name == Second) {
			// The second scene has no game camera from Build, so this camera, tagged MainCamera,
			// is what Camera.main returns when Click runs there.
			Add<Camera>(Obj("camera", null, 0f, 0f)).tag = "MainCamera";
			Camera.main.transform.localPosition = new Vector3(0f, 0f, -10f);
		}
		if (scene.name != First) { return; }
		// In the first scene the game is built before the helper objects, so the Manager exists
		// when Badge_Reveal is added.
		Game_Scene.Build();

		Badge_Reveal badge = Add<Badge_Reveal>(Obj("badge", null, 0f, -12f));
		badge.sprite_R = Add<SpriteRenderer>(badge.transform);
		badge.badge_locked = Obj("locked", badge.transform, 0f, 0f);
		// The unlocked pose starts with x scale 0, while locked starts at 1.
		badge.badge_unlocked = Obj("unlocked", badge.transform, 0f, 0f, 0f);
		badge.anim_eligable = true;
		badge.anim_Delay_Time = 0.2f;
		badge.anim_Trans_Time = 0.5f;
		badge.total_items = 2;
		// Two items: the star with no delay and the ribbon delayed 0.5. Both grow from zero scale
		// to one, turn to 90° and 45°, and move 1 up and 1 down.
		badge.i_Trans = new[] { Obj("star", badge.transform, 0f, 0f), Obj("ribbon", badge.transform, 0f, 0f) };
		badge.i_Scale = badge.i_Rotate = badge.i_Move = new[] { true, true };
		badge.i_Delay_val = new[] { 0f, 0.5f };
		badge.i_Start_Scl = new[] { Vector3.zero, Vector3.zero };
		badge.i_End_Scl = new[] { Vector3.one, Vector3.one };
		badge.i_Start_Rot = new[] { Vector3.zero, Vector3.zero };
		badge.i_End_Rot = new[] { new Vector3(0f, 0f, 90f), new Vector3(0f, 0f, 45f) };
		badge.i_Start_Mve = new[] { Vector3.zero, Vector3.zero };
		badge.i_End_Mve = new[] { new Vector3(0f, 1f, 0f), new Vector3(0f, -1f, 0f) };

		Transform label = Obj("label", null, 0f, -12f);
		Add<SA_Label>(label);
		// The label has two TextMesh children; Texts prints both after setting label.text.
		Add<TextMesh>(Obj("title", label, 0f, 0f));
		Add<TextMesh>(Obj("shadow", label, 0f, 0f));
		SA_StatusBar bar = Add<SA_StatusBar>(Obj("status_bar", null, 0f, -12f));
		bar.title = Add<TextMesh>(Obj("title", bar.transform, 0f, 0f));
		bar.shadow = Add<TextMesh>(Obj("shadow", bar.transform, 0f, 0f));
		// Both pictures share one material, and SA_Texture goes only on "picture". Texts then
		// checks whether picture_2's texture changed too.
		var shared = new Material(Shader.Find("Unlit/Texture"));
		Add<MeshRenderer>(Obj("picture", null, 0f, -12f)).sharedMaterial = shared;
		Add<MeshRenderer>(Obj("picture_2", null, 0f, -12f)).sharedMaterial = shared;
		Add<SA_Texture>(GameObject.Find("picture").transform);

		// "wide" starts at x scale 4 and "narrow" at 1 with scaleDownOnly set. Both cap at
		// XMaxSize 50.
		Add<MeshRenderer>(Obj("wide", null, 0f, -2f, 4f));
		Add<XScaleModifayer>(GameObject.Find("wide").transform).XMaxSize = 50f;
		Add<MeshRenderer>(Obj("narrow", null, 0f, -3f));
		XScaleModifayer narrow = Add<XScaleModifayer>(GameObject.Find("narrow").transform);
		narrow.XMaxSize = 50f;
		narrow.scaleDownOnly = true;

		// Clicking this button's collider sends "Reset_All" to the badge's object.
		Transform button = Obj("button", null, -2f, -4.4f);
		Add<BoxCollider>(button);
		SASendMessageOnClick click = Add<SASendMessageOnClick>(button);
		click.Reciver = badge.gameObject;
		click.MethodName = "Reset_All";
	}

	/// <summary>
	/// One entry per item: its local position, its z angle with no decimals (89.6 prints 90), and
	/// its x scale to two places.
	/// </summary>
	static string Poses(Badge_Reveal b) => string.Join(", ", b.i_Trans.Select(t => $"{t.name} at {t.localPosition} turned {t.localEulerAngles.z:0} scaled {t.localScale.x:0.00}"));

	/// <summary>Badge_Reveal: the badge shown and hidden, the items revealed and hidden, and reset.</summary>
	public static void Badge(TextWriter o) {
		Badge_Reveal badge = GameObject.Find("badge").GetComponent<Badge_Reveal>();
		badge.Show_Badge(true);
		o.WriteLine($"Show_Badge(true): unlocked scale {badge.badge_unlocked.localScale.x}, locked scale {badge.badge_locked.localScale.x}");
		badge.Show_Badge(false);
		o.WriteLine($"Show_Badge(false): unlocked scale {badge.badge_unlocked.localScale.x}, locked scale {badge.badge_locked.localScale.x}");
		badge.should_animate(true);
		// 1.5 s is more than 0.2 + 0.5 + 0.5 = 1.2 s, the badge delay, the ribbon's delay and the
		// transition time added up.
		Player.Run(1.5f);
		o.WriteLine("should_animate(true): " + Poses(badge));
		badge.should_animate(false);
		Player.Run(1.5f);
		o.WriteLine("should_animate(false): " + Poses(badge));
		// The badge is animated again first, so Reset_All starts from a moved pose.
		badge.should_animate(true);
		Player.Run(1.5f);
		badge.Reset_All();
		o.WriteLine("Reset_All: " + Poses(badge));
	}

	/// <summary>SA_Label, SA_StatusBar and SA_Texture.</summary>
	public static void Texts(TextWriter o) {
		SA_Label label = GameObject.Find("label").GetComponent<SA_Label>();
		label.text = "Hello";
		o.WriteLine($"SA_Label: reads \"{label.text}\", its texts hold " + string.Join(", ", label.gameObject.GetComponentsInChildren<TextMesh>().Select(t => "\"" + t.text + "\"")));
		SA_StatusBar.text = "Ready";
		o.WriteLine($"SA_StatusBar: reads \"{SA_StatusBar.text}\"");
		Object.Destroy(GameObject.Find("status_bar"));
		o.WriteLine($"SA_StatusBar with no status bar: reads \"{SA_StatusBar.text}\"");
		var picture = GameObject.Find("picture").GetComponent<SA_Texture>();
		picture.texture = new Texture2D(8, 8);
		Texture other = GameObject.Find("picture_2").GetComponent<Renderer>().material.mainTexture;
		// Reports "none" when picture_2's material has no main texture.
		o.WriteLine($"SA_Texture: this object's texture {picture.texture.width}x{picture.texture.height}, the other object's {(other == null ? "none" : "changed")}");
	}

	/// <summary>XScaleModifayer and ScreenPlacementExtension.</summary>
	public static void Placement(TextWriter o) {
		foreach (string name in new[] { "wide", "narrow" }) {
			GameObject g = GameObject.Find(name);
			// The limit uses integer division; a screen 1081 px wide gives 540.
			o.WriteLine($"XScaleModifayer on {name}: x scale {g.transform.localScale.x:0.00}, {PreviewScreenUtil.getObjectBounds(g).width:0} px wide, at most {Screen.width / 2} px");
		}
		Transform placed = GameObject.Find("narrow").transform;
		// Places "narrow" 20 px by 30 px in from the upper right corner, then prints its world
		// position and screen point.
		placed.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(20f, 30f));
		Vector3 p = Camera.main.WorldToScreenPoint(placed.position);
		o.WriteLine($"ScreenPlacement UpperRight, 20 x 30 px in: at {placed.position}, screen point ({p.x:0}, {p.y:0})");
	}

	/// <summary>
	/// Presses at the object's screen point through Camera.main, holds for one frame, releases,
	/// then runs a tenth of a second so the click's effects can happen before anything is read.
	/// </summary>
	static void Click(Transform t) {
		Vector3 p = Camera.main.WorldToScreenPoint(t.position);
		Player.Press(p.x, p.y);
		Player.Step();
		Player.Release();
		Player.Run(0.1f);
	}

	/// <summary>SASendMessageOnClick and SA_BackButton.</summary>
	public static void Clicks(TextWriter o) {
		Badge_Reveal badge = GameObject.Find("badge").GetComponent<Badge_Reveal>();
		// The badge is animated first, so the button's Reset_All has a pose to undo.
		badge.should_animate(true);
		Player.Run(1.5f);
		Click(GameObject.Find("button").transform);
		o.WriteLine("SASendMessageOnClick sent Reset_All to the badge: " + Poses(badge));
		o.WriteLine("SA_BackButton in " + Back_Button());
		// Loads the second scene; its Loaded branch adds the camera and a new back button.
		SceneManager.LoadScene(Second);
		Player.Run(0.1f);
		o.WriteLine("SA_BackButton in " + Back_Button());
		Click(GameObject.Find("back").transform);
		o.WriteLine("SA_BackButton clicked: " + Back_Button());
	}

	/// <summary>
	/// Counts the SA_BackButton objects and reports whether the first one's renderer is enabled,
	/// along with the active scene's name.
	/// </summary>
	static string Back_Button() {
		SA_BackButton[] buttons = Object.FindObjectsOfType<SA_BackButton>();
		return $"scene {SceneManager.GetActiveScene().name}: {buttons.Length} back button(s), " + (buttons[0].GetComponent<Renderer>().enabled ? "shown" : "hidden");
	}
}
