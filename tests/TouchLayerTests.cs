/*
 * Checks the touch controller's layers and pinch zoom. Pinch sends one frame with two fingers at
 * height 100, so the pinch distance is right minus left. A persistent layer below the pause layer
 * still gets its taps, while the main menu's layer under the pause gets none.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchLayerTests : HostRun {
	
	static void Pinch (float left, float right, TouchPhase phase) {
		Host.Frame(new Touch { fingerId = 0, position = new Vector2(left, 100), phase = phase }, new Touch { fingerId = 1, position = new Vector2(right, 100), phase = phase });
	}
	
	[Fact]
	public void APersistentLayerUnderAnotherGetsItsTouches () {
		Transform mainGear = Of("Gear");
		Vector2 mainSettings = Host.Point("Settings");
		GameObject badge = Host.Part("Badge", 160, -300, null, true);
		int taps = 0;
		List<float> pinches = new List<float>();
		// The last argument makes the badge layer persistent, so it still takes touches after
		// pause adds a layer above it.
		TouchController.AddLayer(badge, 29, Camera.main, true);
		TouchController.AddLayerElement(badge, TCPhase.Tap, touch => taps++);
		TouchController.RegisterPinchZoom(change => pinches.Add(change));
		Host.Command("pause");
		Host.Tap(Host.Point("Badge"));
		Host.Tap(mainSettings);
		Pinch(100, 300, TouchPhase.Began);
		Pinch(110, 290, TouchPhase.Moved);
		Host.Wait(0.5f);
		TouchController.RemoveLayer(badge);
		Assert.Equal(1, taps);
		Assert.Equal(0, mainGear.localEulerAngles.z);
		// Going from 200 apart to 180 reports 20, the previous distance minus the new one; the
		// Began frame reports 0.
		Assert.Equal(new float[] { 0, 20 }, pinches);
	}
	
	[Fact]
	public void APinchReportsTheChangeInDistanceUntilItEnds () {
		List<float> seen = new List<float>();
		int unregistered = 0;
		TCLayer.PinchZoomCallback other = change => unregistered++;
		TouchController.RegisterPinchZoom(change => seen.Add(change));
		TouchController.RegisterPinchZoom(other);
		// An unregistered callback is never called.
		TouchController.UnregisterPinchZoom(other);
		Pinch(100, 300, TouchPhase.Began);
		Pinch(120, 280, TouchPhase.Moved);
		// Changes are measured against the last frame: 200 to 160 gives 40, then 160 to 220 gives
		// -60.
		Pinch(90, 310, TouchPhase.Moved);
		// A frame with no touches ends the pinch, so the next Began starts again at 0.
		Host.Frame();
		Pinch(100, 300, TouchPhase.Began);
		Assert.Equal(new float[] { 0, 40, -60, 0 }, seen);
		Assert.Equal(0, unregistered);
	}
}
