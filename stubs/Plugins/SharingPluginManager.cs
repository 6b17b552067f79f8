// Stand-in for the native Android share plugin: prints each share instead of opening the share chooser.
using System;
using System.IO;
using UnityEngine;

public class SharingPluginManager : MonoBehaviour {
	private static SharingPluginManager s_instance;

	/// <summary>Made on first use and kept across loads, to run the screenshot coroutines.</summary>
	public static SharingPluginManager Instance {
		get {
			if(s_instance == null){
				GameObject go = new GameObject("SharingPluginManager");
				s_instance = go.AddComponent<SharingPluginManager>();
				DontDestroyOnLoad(go);
			}
			return s_instance;
		}
	}

	public static void ShareImageWithNativeShareIntent(string path, string chooserText){
		Console.WriteLine("Share image: " + Image(path) + " '" + chooserText + "'");
	}

	public static void ShareWithNativeShareIntent(string text, string subject, string chooserText, string path){
		Console.WriteLine("Share text: " + text + " | " + subject + " | " + Image(path) + " '" + chooserText + "'");
	}

	private static string Image(string path){
		return string.IsNullOrEmpty(path) ? "no image" : path + " (" + new FileInfo(path).Length + " bytes)";
	}
}
