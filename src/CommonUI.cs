using UnityEngine;

/// <summary>This script allows to access and modify the most common UI elements from diferent scripts in a easy way, but setting this script reference</summary>
/// <example>This C# code gets UI reference
/// <code>
/// using UnityEngine;
/// using System.Collections;
/// 
///	public class ExampleGUI : MonoBehaviour 
///	{
///		private CommonUI ui;
///		
///		void Start()
///		{	//in this case we have a reference already, but it's not necessary
///			ui = CommonUI.Instance;
///		}
/// }
/// </code>
/// This C# code sends a message to the ui object with it's script: 
/// <code>
/// ui.ShowAlert("Test message");
/// </code>
/// </example>
public class CommonUI
{
	/// <summary>
	/// Plain lazy singleton, not tied to any scene.
	/// </summary>
	private static CommonUI _instance;
	
	public static CommonUI Instance
	{
		get
		{  if(_instance == null)
			CreateInstance();
		return _instance;
		}
	}

	/// <summary>Instantiate the only instance of this class on the scene</summary>
	private static void CreateInstance()
	{
		_instance = new CommonUI();
	}
	
	public void ShowAlert(string message, string title = "", string confirmation = "")
	{
		// An empty confirmation label falls back to "OK"; the title may stay empty.
		if(string.IsNullOrEmpty(confirmation)) confirmation = "OK";
		// Shows a native Android alert through the Etcetera plugin.
		EtceteraAndroid.showAlert(title, message, confirmation);		
	}
}
