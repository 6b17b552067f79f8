// Stand-in for Prime31's Etcetera Android plugin: native alerts and the Play Store review page.
using System;

public static class EtceteraAndroid {
	public static void showAlert(string title, string message, string positiveButton){
		Console.WriteLine("Alert: " + title + " | " + message + " | [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton){
		Console.WriteLine("Alert: " + title + " | " + message + " | [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void openReviewPageInPlayStore(bool openAmazonAppStoreInstead){
		Console.WriteLine("Review page opened");
	}
}

/// <summary>
/// Raises the answers to an alert; the device makes these two calls, here the host makes them for
/// the user.
/// </summary>
public static class EtceteraAndroidManager {
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	public static void alertButtonClicked(string label){
		Console.WriteLine("Alert answered: " + label);
		if(alertButtonClickedEvent != null)
			alertButtonClickedEvent(label);
	}

	public static void alertCancelled(){
		Console.WriteLine("Alert cancelled");
		if(alertCancelledEvent != null)
			alertCancelledEvent();
	}
}
