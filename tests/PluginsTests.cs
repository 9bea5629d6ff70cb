/*
 * Checks the plugin controller's static calls. A reported score shows under its board when Game
 * Center is tapped, and a pressed alert button's label goes to the callback of the latest alert
 * shown, not to an earlier one still waiting.
 */
using Xunit;

public class PluginsTests : HostRun {
	
	[Fact]
	public void AReportedScoreIsOnTheBoardsThatGameCenterShows () {
		PluginsController.ReportScore(4200, "weekly");
		Tap("Game Center");
		Assert.Contains("[weekly 4200]", Printed());
	}
	
	[Fact]
	public void ThePressedLabelReachesTheLatestAlertsCallback () {
		string answer = null;
		PluginsController.ShowAlert("Quit", "Leave the game?", "Yes", "No", label => answer = "quit " + label);
		EtceteraAndroidManager.Press("No");
		Assert.Equal("quit No", answer);
		PluginsController.ShowAlert("Quit", "Leave the game?", "Yes", "No", label => answer = "quit " + label);
		// The one-button alert replaces the pending two-button alert's callback.
		PluginsController.ShowAlert("Saved", "Your score is saved", "OK", label => answer = "saved " + label);
		EtceteraAndroidManager.Press("OK");
		Assert.Equal("saved OK", answer);
	}
}
