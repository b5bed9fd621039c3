using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game scene of the start, on saved settings of its own, through the start's command loop.
/// The engine stand-in is one world per process, so the tests run one at a time.
/// </summary>
public abstract class Game_Test : IDisposable {
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected Game_Test() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		StoreController.Set_Paid(false);
		Console.SetOut(output);
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
		Assert.Empty(Player.errors);
	}

	protected static Manager_Game game => GameObject.Find("Manager").GetComponent<Manager_Game>();
	protected static Ball_Phys ball => game._TheBall_class[0];

	/// <summary>Starts (or restarts) the game; on the first run the name is typed in.</summary>
	protected void Start(string name = "Ann") {
		bool first = !File.Exists(prefs);
		Game_Scene.Load(7);
		Run(first ? $"wait 5\ntype {name}\nenter\nwait 2" : "wait 6");
	}

	/// <summary>Runs commands; returns what they and the game printed.</summary>
	protected string Run(string commands) {
		int from = output.GetStringBuilder().Length;
		Commands.Run(new StringReader(commands), output);
		return output.ToString().Substring(from);
	}

	protected string Show() => Run("show");

	/// <summary>From the main menu into a match under the saved name, past the count.</summary>
	protected void Play(string mode = null) {
		Run("tap m_play\nwait 1\n" + (mode == null ? string.Empty : $"tap {mode}\nwait 1\n") + "tap m_default\nwait 5");
	}

	/// <summary>Drops the ball just above the resting paddle, as Should_Game_End drops a new one, so that it meets it.</summary>
	protected static void Score(int points) {
		for (int i = 0; i < points; i++) {
			ball.Drop_Bomb(ball.paddle_trans.position + new Vector3(0f, 0.6f, 0f));
			Player.Run(1.2f);
		}
	}

	/// <summary>The ball falls out of the field.</summary>
	protected static void Lose() {
		ball.transform.position = new Vector3(0f, -11f, 0f);
		Player.Run(0.1f);
	}
}
