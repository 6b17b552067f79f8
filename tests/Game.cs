using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the host's scenes in a clean world and steps them, as the host does.</summary>
static class Game {
	static StringWriter s_output;

	static Game(){
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
		Scenes.Register();
	}

	/// <summary>What the game and the stand-ins printed since the last Load.</summary>
	public static string Output { get { return s_output.ToString(); } }
	public static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
	public static int Heading { get { return Mathf.RoundToInt(Player.transform.rotation.eulerAngles.z) % 360; } }
	public static List<Cell> Cells { get { return World.s_objects.Select(g => g.GetComponent<Cell>()).Where(c => c != null).ToList(); } }

	/// <summary>Unloads the last test's scene through a load, resets the world and the run, then loads StartUp and the scene.</summary>
	public static void Load(string scene){
		if(Application.loadedLevelName != ""){
			Application.LoadLevel("EndGameMenu");
			World.Step();
		}
		World.Reset();
		CheckPointPU.data = null;
		DataManager.m_score = 0;
		File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		Console.SetOut(s_output = new StringWriter());
		Application.LoadLevel("StartUp");
		World.Step();
		if(scene != "StartUp"){
			Application.LoadLevel(scene);
			World.Step();
		}
	}

	/// <summary>Taps the title to start a run, and returns its Level before it builds the rooms. With diagonal,
	/// every room is square and crosses the last by 10, so the dot runs through every centre, and no
	/// slow pickup holds it up.</summary>
	public static Level Play(bool diagonal = false){
		Load("MainMenu");
		Program.Wait(0.6f);
		World.Tap();
		Until(() => Application.loadedLevelName == "GameScene", 2);
		Level level = GameManager.Instance.GetComponent<Level>();
		if(diagonal){
			level.settings.roomChance = 1;
			level.settings.crossX = new Vector2(10, 10);
			level.settings.slowPUDropChance = 0;
		}
		return level;
	}

	public static void Until(Func<bool> done, float seconds){
		for(float t = 0; !done(); t += Time.unscaledDeltaTime){
			Assert.True(t < seconds, "timed out");
			World.Step();
		}
	}

	public static int Count(string text){
		return Output.Split('\n').Count(l => l.StartsWith(text));
	}
}
