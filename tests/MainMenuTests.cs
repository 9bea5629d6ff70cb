/*
 * Exercises the main menu end to end by feeding simulated touches to the host one frame at a time,
 * then checking the printed log, which objects exist, their transforms, and which elements take
 * touches. Presses and releases arrive in separate frames, and waits let timed animations finish
 * before a transform is checked.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : HostRun {
	
	/// <summary>
	/// A screen point the tests use as touching no menu element, so a release there counts as a
	/// release elsewhere.
	/// </summary>
	static readonly Vector2 nowhere = new Vector2(400, 700);
	
	[Fact]
	public void PlayLoadsTheGameLevelAndKeepsPluginsAndMusic () {
		// A tap is a Began frame followed by an Ended frame on the same element, and the level
		// loads on the release.
		Host.Frame(Host.Finger(Host.Point("Play"), TouchPhase.Began));
		Host.Frame(Host.Finger(Host.Point("Play"), TouchPhase.Ended));
		Assert.Contains("level Game loaded", Printed());
		Assert.Null(Host.Find("Play"));
		// The plugins controller and the music source must outlive the level change; Unity's bool
		// conversion is false for a destroyed object.
		Assert.True(PluginsController.instance);
		Assert.True(Host.Find("Sounds").GetComponent<AudioSource>().isPlaying);
	}
	
	[Fact]
	public void AdsInitOnceAndCacheMoreAppsAgainWhenItCloses () {
		// Startup prints the ads init, the More Apps cache and the boot interstitial in exactly
		// this order.
		Assert.Contains("ads: init example-android-app example-android-signature\nads: More Apps cached\nads: interstitial onboot shown", Printed());
		PluginsController first = PluginsController.instance;
		Application.LoadLevel(Host.MainMenuLevel);
		Host.Frame();
		// This passes only if Printed returns just the output since its last call, so reloading
		// the menu must not init the ads again.
		Assert.DoesNotContain("ads: init", Printed());
		Assert.Same(first, PluginsController.instance);
		Tap("More Games");
		// Closing More Apps caches it again for the next showing.
		Assert.Contains("ads: More Apps shown and closed\nads: More Apps cached", Printed());
	}
	
	[Fact]
	public void NewsOpensAWebView () {
		Tap("News");
		Assert.Contains("web view: http://news.example.com", Printed());
	}
	
	[Fact]
	public void SettingsOpenThenAReleaseElsewhereClosesThem () {
		Tap("Settings");
		Host.Wait(0.5f);
		// Half a second finishes the open animation: the gear turns to 180 and the options slide
		// from -94 up to 138.
		Assert.Equal(180, Of("Gear").localEulerAngles.z);
		Assert.Equal(138, Of("Options").localPosition.y);
		// While the panel is open, only its toggles take touches and the buttons under it take
		// none.
		Assert.True(Takes("Sound") && Takes("Music"));
		Assert.False(Takes("Play") || Takes("Settings"));
		// A release away from the panel closes it and gives touches back to the buttons at once,
		// before the close animation ends.
		Host.Tap(nowhere);
		Assert.False(Takes("Sound"));
		Assert.True(Takes("Play"));
		Host.Wait(0.5f);
		Assert.Equal(0, Of("Gear").localEulerAngles.z);
		Assert.Equal(-94, Of("Options").localPosition.y);
		// Reopening after a close must animate again.
		Tap("Settings");
		Host.Wait(0.5f);
		Assert.Equal(180, Of("Gear").localEulerAngles.z);
	}
	
	[Fact]
	public void TogglesFlipTheSettingsAndKeepThePanelOpen () {
		// The starting setting is read first so the test holds whichever way it was saved.
		bool sfx = Sounds.ShouldPlaySFX();
		Tap("Settings");
		Host.Wait(0.5f);
		Tap("Sound");
		Assert.Equal(!sfx, Sounds.ShouldPlaySFX());
		Assert.Equal(sfx ? "off" : "on", Host.Find("Sound").GetComponent<PackedSprite>().playing);
		Tap("Music");
		Assert.False(Host.Find("Sounds").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("off", Host.Find("Music").GetComponent<PackedSprite>().playing);
		Tap("Music");
		Assert.True(Host.Find("Sounds").GetComponent<AudioSource>().isPlaying);
		Host.Wait(0.5f);
		Assert.Equal(180, Of("Gear").localEulerAngles.z);
		Assert.True(Takes("Sound"));
		// Restores the original setting from outside the button; after the wait the Sound sprite
		// must follow that change too.
		Sounds.ToggleSFX();
		Host.Wait(1);
		Assert.Equal(sfx ? "on" : "off", Host.Find("Sound").GetComponent<PackedSprite>().playing);
	}
	
	[Fact]
	public void APressPlaysTheButtonsAnimationAndAnyReleaseResetsIt () {
		Host.Frame(Host.Finger(Host.Point("Play"), TouchPhase.Began));
		Animation play = Host.Find("Play").GetComponent<Animation>();
		Assert.True(play.isPlaying);
		// Sets a grown scale by hand so the reset on release can be seen.
		play.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		// The release is away from Play, yet it still stops and resets the pressed button.
		Host.Frame(Host.Finger(nowhere, TouchPhase.Ended));
		Assert.False(play.isPlaying);
		Assert.Equal(Vector3.one, play.transform.localScale);
	}
	
	[Fact]
	public void ATapNeedsThePressAndTheReleaseOnOneElement () {
		// Each drag presses on one point and releases on another, so none of the three counts as a
		// tap on Play.
		Host.Drag(Host.Point("Play"), nowhere);
		Host.Drag(nowhere, Host.Point("Play"));
		Host.Drag(Host.Point("News"), Host.Point("Play"));
		Assert.DoesNotContain("level Game", Printed());
		// Two fingers with different ids, each tapping its own element in the same frames, must
		// both be handled.
		Host.Frame(Host.Finger(Host.Point("News"), TouchPhase.Began), new Touch { fingerId = 1, position = Host.Point("More Games"), phase = TouchPhase.Began });
		Host.Frame(Host.Finger(Host.Point("News"), TouchPhase.Ended), new Touch { fingerId = 1, position = Host.Point("More Games"), phase = TouchPhase.Ended });
		string printed = Printed();
		Assert.Contains("web view", printed);
		Assert.Contains("More Apps shown", printed);
	}
	
	[Fact]
	public void PlayTakesNoTapWhileTheSettingsAreOpen () {
		Tap("Settings");
		Host.Wait(0.5f);
		// While the settings are open, a tap on Play only closes the panel, so the gear turns back
		// to 0.
		Tap("Play");
		Host.Wait(0.5f);
		Assert.DoesNotContain("level Game", Printed());
		Assert.Equal(0, Of("Gear").localEulerAngles.z);
	}
	
	[Fact]
	public void BackgroundsFitTheScreensWidth () {
		// At the starting screen size the background is 480 by 240 and moved left by half its
		// width.
		Assert.Equal(new Vector3(480, 240, 1), Of("Background").localScale);
		Assert.Equal(new Vector3(-240, 0, 0), Of("Background").localPosition);
		Assert.Equal(new Vector3(2, 1, 1), Of("Edge Background").localScale);
		// The sizes are applied when the level loads, so the menu is reloaded after the screen
		// changes; 854 wide gives an edge background 854 by 427, offset by half of each to -427
		// and -213.5.
		Screen.width = 854;
		Screen.height = 480;
		Application.LoadLevel(Host.MainMenuLevel);
		Host.Wait(0.1f);
		Assert.Equal(new Vector3(854, 427, 1), Of("Edge Background").localScale);
		Assert.Equal(new Vector3(-427, -213.5f, 0), Of("Edge Background").localPosition);
	}
}
