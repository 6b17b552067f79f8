using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. Loads StartUp, then runs the commands read on standard input
/// (wait SECONDS, tap, back, answer LABEL, cancel), printing a status line after each.
/// </summary>
public static class Program {
	public static void Main(){
		Scenes.Register();
		Application.LoadLevel("StartUp");
		World.Step();
		string line;
		while(!World.quit && (line = Console.ReadLine()) != null){
			Run(line.Trim());
			Console.WriteLine(Status());
		}
	}

	public static void Run(string command){
		string[] words = command.Split(' ', 2);
		switch(words[0]){
			case "wait":
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "tap":
				World.Tap();
				World.Step();
				break;
			case "back":
				World.Key(KeyCode.Escape);
				World.Step();
				break;
			case "answer":
				EtceteraAndroidManager.alertButtonClicked(words[1]);
				break;
			case "cancel":
				EtceteraAndroidManager.alertCancelled();
				break;
			default:
				Console.WriteLine("Unknown command: " + command);
				break;
		}
	}

	/// <summary>Runs frames for that many real seconds, or until the game quits.</summary>
	public static void Wait(float seconds){
		for(float t = 0; t < seconds && !World.quit; t += Time.unscaledDeltaTime)
			World.Step();
	}

	public static string Status(){
		GameObject player = GameObject.FindWithTag("Player");
		string where = player == null ? "none" : string.Format("{0} heading {1}", player.transform.position,
			Mathf.RoundToInt(player.transform.rotation.eulerAngles.z) % 360);
		return string.Format(CultureInfo.InvariantCulture, "[{0}] time {1:F2} score {2} player {3} timeScale {4}",
			Application.loadedLevelName, Time.time, DataManager.m_score, where, Time.timeScale);
	}
}
