// Stand-in for the Etcetera plug-in's Android web view and native alerts, a device's part: each
// call prints what the device would show, and EtceteraAndroidManager.Press stands for a person
// pressing a button of the alert that is shown.
using System;

public static class EtceteraAndroid {
	internal static string[] buttons = new string[0];
	
	public static void showWebView (string url) {
		Console.WriteLine("web view: " + url);
	}
	
	public static void showAlert (string title, string message, string positiveButton) {
		ShowAlert(title, message, positiveButton);
	}
	
	public static void showAlert (string title, string message, string positiveButton, string negativeButton) {
		ShowAlert(title, message, positiveButton, negativeButton);
	}
	
	static void ShowAlert (string title, string message, params string[] labels) {
		buttons = labels;
		Console.WriteLine("alert: " + title + ": " + message + " [" + string.Join("] [", labels) + "]");
	}
}

public static class EtceteraAndroidManager {
	public static Action<string> alertButtonClickedEvent;
	
	/// <summary>
	/// A person presses the button with this label on the alert that is shown, which closes it.
	/// </summary>
	public static void Press (string label) {
		if(Array.IndexOf(EtceteraAndroid.buttons, label) < 0) {
			Console.WriteLine("alert: no button " + label);
			return;
		}
		EtceteraAndroid.buttons = new string[0];
		if(alertButtonClickedEvent != null) alertButtonClickedEvent(label);
	}
}
