using UnityEngine;

//FI Go to previous action scene or title screen when back button is pressed //--------------------------------------------
public class BackKeyAndroid : MonoBehaviour
{

	public bool enableBackKey = true;
	public CommonApp.Scenes mainMenuScene = CommonApp.Scenes.MainMenu;
	public bool loadAsyncWhenGoingBack = true;
	/// <summary>It will only send a message or call the method if it's not in the main menu</summary>
	public string methodToCallOnBackKey;
	public MonoBehaviour scriptToCallOnBackKey;
	private string textNo;

	// Update is called once per frame
	void Update()
	{
		// Android's back button arrives as KeyCode.Escape.
		if (enableBackKey && Input.GetKeyDown(KeyCode.Escape)) 
		{
			if(Application.loadedLevelName == mainMenuScene.ToString())
			{
				// In the main menu the back key asks to quit instead of navigating.
				AskToExitGame();
			}
			else if(scriptToCallOnBackKey != null && !string.IsNullOrEmpty(methodToCallOnBackKey))
			{
				scriptToCallOnBackKey.SendMessage(
					methodToCallOnBackKey);
			}else
			{
				// Outside the main menu, with no callback set, back returns to the main menu.
				CommonApp.LoadScene(mainMenuScene, loadAsyncWhenGoingBack);
			}
		}
	}

	void AskToExitGame()
	{
		textNo = LocalizationManager.GetInstance().GetText("No");
		string textYes = LocalizationManager.GetInstance().GetText("Yes"); 
		string title = LocalizationManager.GetInstance().GetText("ExitGameTitle");
		string message = LocalizationManager.GetInstance().GetText("ExitGameMessage");
		
		// Handlers are added on each prompt and removed only on a No or cancel.
		EtceteraAndroidManager.alertButtonClickedEvent += AlertOk;
		EtceteraAndroidManager.alertCancelledEvent += AlertCancelled;
		
		EtceteraAndroid.showAlert(title, message, textYes, textNo);
	}
	
	void AlertOk(string s)
	{
		// The plugin passes the clicked button's label, so No is recognised by its localized text;
		// any other label quits.
		if(s.Equals(textNo))
		{
			AlertCancelled();
		}
		else
		{
			Application.Quit();
		}
	}
	
	void AlertCancelled()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertOk;
		EtceteraAndroidManager.alertCancelledEvent -= AlertCancelled;
	}
}
