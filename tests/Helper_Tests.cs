/*
 * Checks the scene helpers by the text they write. Each test loads the helpers scene, hands a
 * fresh writer to one helper routine and looks for lines in what it wrote. The Run overload taking
 * a helper is used here, so the command loop and the game scene are not involved.
 */
using System;
using System.IO;
using Xunit;

/// <summary>The scene helpers, through the helpers example of the start.</summary>
public class Helper_Tests : Game_Test {

	/// <summary>
	/// The helpers scene is loaded before every call, so each helper starts from that scene. Output
	/// goes to a writer of its own rather than the shared console capture, so only the helper's
	/// lines come back.
	/// </summary>
	static string Run(Action<TextWriter> helper) {
		Helpers.Load();
		var o = new StringWriter();
		helper(o);
		return o.ToString();
	}

	[Fact]
	public void Badge_Reveal_shows_reveals_hides_and_resets() {
		string o = Run(Helpers.Badge);
		Assert.Contains("Show_Badge(true): unlocked scale 1, locked scale 1", o);
		Assert.Contains("Show_Badge(false): unlocked scale 0, locked scale 1", o);
		Assert.Contains("should_animate(true): star at (0.00, 1.00, 0.00) turned 90 scaled 1.00, ribbon at (0.00, -1.00, 0.00) turned 45 scaled 1.00", o);
		// The same pose is read twice: turned and at scale 1 while animating, all zeros when not.
		// A pose that failed to return to rest would fail this line.
		Assert.Contains("should_animate(false): star at (0.00, 0.00, 0.00) turned 0 scaled 0.00, ribbon at (0.00, 0.00, 0.00) turned 0 scaled 0.00", o);
		Assert.Contains("Reset_All: star at (0.00, 0.00, 0.00) turned 0 scaled 0.00", o);
	}

	[Fact]
	public void Label_status_bar_and_texture_set_what_they_name() {
		string o = Run(Helpers.Texts);
		Assert.Contains("SA_Label: reads \"Hello\", its texts hold \"Hello\", \"Hello\"", o);
		Assert.Contains("SA_StatusBar: reads \"Ready\"", o);
		Assert.Contains("SA_StatusBar with no status bar: reads \"\"", o);
		Assert.Contains("SA_Texture: this object's texture 8x8, the other object's none", o);
	}

	[Fact]
	public void Scale_to_screen_share_and_place_on_the_screen_grid() {
		string o = Run(Helpers.Placement);
		Assert.Contains("XScaleModifayer on wide: x scale 2.81, 540 px wide", o);
		Assert.Contains("XScaleModifayer on narrow: x scale 1.00, 192 px wide", o);
		Assert.Contains("screen point (1060, 1890)", o);
	}

	[Fact]
	public void Click_sends_the_message_and_back_button_returns_to_the_first_scene() {
		string o = Run(Helpers.Clicks);
		Assert.Contains("sent Reset_All to the badge: star at (0.00, 0.00, 0.00) turned 0 scaled 0.00", o);
		// The back button is hidden in the first scene and shown in any other. A click returns to
		// the first scene with the button hidden again.
		Assert.Contains("SA_BackButton in scene Helpers: 1 back button(s), hidden", o);
		Assert.Contains("SA_BackButton in scene Second: 1 back button(s), shown", o);
		Assert.Contains("SA_BackButton clicked: scene Helpers: 1 back button(s), hidden", o);
	}
}
