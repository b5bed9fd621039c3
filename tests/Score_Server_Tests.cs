/*
 * Tests the online boards against a local Score_Server. http_proxy points the game's requests at
 * that server, and matches are played under two names. Settle steps frames in real time until the
 * board loader or the server reports done. A restart then checks the weekly and all-time boards
 * the game reads back. The finally block clears the proxy and stops the server, so later tests run
 * offline.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Score_Server_Tests : Game_Test {
	/// <summary>
	/// The server is built with 0; the port it listens on is read from server.port.
	/// </summary>
	readonly Score_Server server = new Score_Server(0);

	/// <summary>Steps frames in real time until the requests have come back.</summary>
	static void Settle(Func<bool> done) {
		// At most 2000 frames with 5 ms sleeps, about 10 s, so network replies have time to
		// arrive.
		for (int i = 0; i < 2000 && !done(); i++) {
			Player.Step();
			System.Threading.Thread.Sleep(5);
		}
		Assert.True(done());
	}

	/// <summary>
	/// Reads the private Global_Board_Available flag of the board by reflection.
	/// </summary>
	bool Boards_Loaded() => (bool)typeof(Score_Display_Anim).GetField("Global_Board_Available", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.scoreList_ANIM);

	bool Server_Holds(string entry) {
		using var client = new HttpClient();
		return client.GetStringAsync($"http://127.0.0.1:{server.port}/novice_data.php?opt=0").Result.Contains(entry);
	}

	[Fact]
	public void Finished_matches_come_back_on_the_online_boards() {
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.port);
		try {
			Start("Bob");
			Settle(Boards_Loaded);
			Play();
			Score(2);
			Lose();
			Settle(() => Server_Holds(">Bob~2<"));
			Run("wait 3\ntap m_back\nwait 2\ntap m_play\nwait 1\ntap m_new\nwait 1\ntype Ann\nenter\nwait 5");
			Score(3);
			Lose();
			// Both the all-time and the weekly board hold Ann 3 before Bob 2.
			Settle(() => Server_Holds("@AllTime@>Ann~3<>Bob~2<@Weekly@>Ann~3<>Bob~2<"));
			Run("wait 3\ntap m_back\nwait 2");

			Start();
			Settle(Boards_Loaded);
			Run("tap m_scores\nwait 2\ntap m_score_lock\nwait 2");
			// The first two weekly display texts read Bob 2, then Ann 3.
			Assert.Equal(new[] { "Bob 2", "Ann 3" }, game.scoreList_ANIM.score_disp_W.Take(2).Select(t => t.text));
			Assert.Contains("All Time", Show());
			Run("tap m_score_lock\nwait 2");
			Assert.Contains("Ann 3 | Bob 2", Show());
		} finally {
			Environment.SetEnvironmentVariable("http_proxy", null);
			server.Stop();
		}
	}
}
