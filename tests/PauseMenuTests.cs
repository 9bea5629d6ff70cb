/*
 * Checks the pause menu over the game level. The constructor taps Play on the main menu and sends
 * the pause command, so every test starts paused. The menu's touch layer is number 30, which
 * LayerShown looks for in the touch controller's layer list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseMenuTests : HostRun {
	
	public PauseMenuTests () {
		Tap("Play");
		Host.Command("pause");
	}
	
	static bool LayerShown () {
		return TouchController.layers.Any(layer => layer.objLayer == 30);
	}
	
	[Fact]
	public void ShowsAtOnceHidesOnPlayAndShowsAgain () {
		PauseMenu menu = PauseMenu.instance;
		Host.Frame();
		Assert.True(Host.Find("Pause Menu"));
		// The pause layer is pushed last, on top of the game's layers.
		Assert.Equal(30, TouchController.layers.Last().objLayer);
		Tap("Play");
		Assert.Null(Host.Find("Pause Menu"));
		Assert.False(LayerShown());
		Assert.Contains("game resumed", Printed());
		// Resuming restores the normal time scale.
		Assert.Equal(1, Time.timeScale);
		Host.Command("pause");
		// Pausing again reuses the same menu instance rather than a new one.
		Assert.Same(menu, PauseMenu.instance);
		Assert.True(Host.Find("Pause Menu") && LayerShown());
	}
	
	[Fact]
	public void HomeLoadsTheMainMenuAfterTheFrame () {
		Host.Frame(Host.Finger(Host.Point("Home"), TouchPhase.Began));
		Host.Frame(Host.Finger(Host.Point("Home"), TouchPhase.Ended));
		Assert.Contains("level Main Menu loaded", Printed());
		// Leaving through Home removes the pause layer too.
		Assert.False(LayerShown());
	}
	
	[Fact]
	public void NewsAndMoreGamesWhilePaused () {
		Tap("News");
		Tap("More Games");
		string printed = Printed();
		Assert.Contains("web view: http://news.example.com", printed);
		Assert.Contains("ads: More Apps shown", printed);
	}
	
	[Fact]
	public void SettingsAndTogglesWorkWhilePaused () {
		bool bgm = Sounds.ShouldPlayBGM();
		Tap("Settings");
		Host.Wait(0.5f);
		Assert.Equal(180, Of("Gear").localEulerAngles.z);
		// In the pause menu the options open at -127 and close at 93, the opposite direction from
		// the main menu.
		Assert.Equal(-127, Of("Options").localPosition.y);
		Tap("Music");
		Assert.Equal(!bgm, Sounds.ShouldPlayBGM());
		Assert.Equal(bgm ? "off" : "on", Host.Find("Music").GetComponent<PackedSprite>().playing);
		Assert.True(Takes("Music"));
		Host.Tap(new Vector2(400, 700));
		Host.Wait(0.5f);
		Assert.Equal(93, Of("Options").localPosition.y);
		Assert.True(Takes("Play"));
		// Closing the panel leaves the game paused.
		Assert.Equal(0, Time.timeScale);
		// Flips the music back so later tests start from the saved setting.
		Sounds.ToggleBGM();
	}
	
	[Fact]
	public void APressGrowsTheButtonWhilePausedAndAReleaseResetsIt () {
		Vector2 play = Host.Point("Play");
		Host.Frame(Host.Finger(play, TouchPhase.Began));
		// The growth runs while the time scale is 0; after two held frames the button is partway
		// grown, above 1 and below 1.3.
		Host.Frame(Host.Finger(play, TouchPhase.Stationary));
		Host.Frame(Host.Finger(play, TouchPhase.Stationary));
		float grown = Of("Play").localScale.x;
		Assert.InRange(grown, 1.01f, 1.29f);
		Host.Frame(Host.Finger(new Vector2(400, 700), TouchPhase.Ended));
		Host.Wait(0.5f);
		Assert.Equal(Vector3.one, Of("Play").localScale);
	}
	
	[Fact]
	public void BackgroundAndButtonsFitTheScreen () {
		Host.Frame();
		Assert.Equal(new Vector3(480, 240, 1), Of("Pause Background").localScale);
		Assert.Equal(new Vector3(-240, -240, 0), Of("Pause Background").localPosition);
		Assert.Equal(Vector3.one, Of("Play").localScale);
		// A taller screen, 854 high, shrinks the buttons to 0.85; the level is reloaded and paused
		// again so the new height is used.
		Screen.height = 854;
		Application.LoadLevel(Host.GameLevel);
		Host.Frame();
		Host.Command("pause");
		Host.Frame();
		Assert.Equal(new Vector3(0.85f, 0.85f, 0.85f), Of("Play").localScale);
	}
}
