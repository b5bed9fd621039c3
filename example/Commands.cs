// The host's part: turns typed commands, one a line, into the frames, taps and key presses a player
// makes, and shows what a player would see. Tests drive the game through the same loop.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Commands {
	/// <summary>Paces the frames at 60 a second of real time, as a player sees them; the tests leave it off.</summary>
	public static bool real_time;
	static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

	/// <summary>Runs each command after the frames before it, until the input ends or the game quits.</summary>
	public static void Run(TextReader input, TextWriter output) {
		string line;
		while (!Player.quit && (line = input.ReadLine()) != null) {
			Do(line, output);
		}
		if (Player.quit) { output.WriteLine("The game has quit."); }
	}

	public static void Do(string line, TextWriter o) {
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) { return; }
		switch (w[0]) {
			case "wait":
				for (int i = (int)System.Math.Round(Number(w[1]) * 60f); i > 0 && !Player.quit; i--) { Step(); }
				break;
			case "tap":
				if (w.Length == 1) {
					Tap(Screen.width / 2f, Screen.height / 4f);
				} else if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) {
					Tap(x, Number(w[2]));
				} else {
					BoxCollider box = Tappable().Where(b => b.tag == w[1]).Skip(w.Length > 2 ? int.Parse(w[2]) - 1 : 0).FirstOrDefault();
					if (box == null) {
						o.WriteLine("There is no " + w[1] + " to tap.");
					} else {
						Vector3 p = Camera.main.WorldToScreenPoint(box.transform.position);
						Tap(p.x, p.y);
					}
				}
				break;
			case "swipe":
				float x1 = Number(w[1]), x2 = Number(w[2]), y = Screen.height / 4f;
				Player.Press(x1, y);
				Step();
				for (int i = 1; i <= 5; i++) {
					Player.Move(x1 + (x2 - x1) * i / 5f, y);
					Step();
				}
				Player.Release();
				Step();
				break;
			case "type":
				if (!Player.Type(line.Trim().Substring(4).Trim())) { o.WriteLine("No keyboard is open."); }
				Step();
				break;
			case "enter":
			case "cancel":
				if (!Player.Close(w[0] == "cancel")) { o.WriteLine("No keyboard is open."); }
				Step();
				break;
			case "show":
				Show(o);
				break;
			default:
				o.WriteLine("Unknown command: " + line);
				break;
		}
	}

	static void Step() {
		Player.Step();
		long due = clock.ElapsedMilliseconds + 16;
		while (real_time && clock.ElapsedMilliseconds < due) { System.Threading.Thread.Sleep(1); }
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Tap(float x, float y) {
		Player.Press(x, y);
		Step();
		Player.Release();
		Step();
	}

	static bool On_Screen(Transform t) {
		Vector3 s = t.lossyScale;
		Vector3 p = Camera.main.WorldToScreenPoint(t.position);
		return s.x != 0f && s.y != 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
	}

	/// <summary>The enabled sensors on screen, in the order of the scene.</summary>
	public static BoxCollider[] Tappable() => UnityEngine.Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled && On_Screen(b.transform)).ToArray();

	public static void Show(TextWriter o) {
		Manager_Game game = GameObject.Find("Manager").GetComponent<Manager_Game>();
		o.WriteLine("menus on screen: " + string.Join(" ", Enumerable.Range(0, game.total_menu).Where(i => game._menu_ANIM[i].moving_Element_M.Any(On_Screen))));
		o.WriteLine("texts: " + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.text != string.Empty && On_Screen(t.transform))
			.OrderByDescending(t => System.Math.Round(t.transform.position.y, 1)).ThenBy(t => t.transform.position.x).Select(t => t.text)));
		o.WriteLine("can tap: " + string.Join(" ", Tappable().Select(b => b.tag).Distinct()));
		o.WriteLine("score " + game.GS_Display.text + ", ball " + game._TheBall_class[0].transform.position + ", paddle " + game._TheBall_class[0].paddle_trans.position);
		o.WriteLine("banner " + (game.ios_Ads.g_ADs.banner_shown ? "shown" : "hidden") + ", music " + (game.c_AUDIO.GetComponent<AudioSource>().isPlaying ? "on" : "off"));
	}
}
