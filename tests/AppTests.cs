/*
 * Drives the game's app-wide helpers through the World driver and checks what they leave behind.
 * Most tests load a scene with Game.Load, act through Program.Run commands, World.Step or direct
 * calls, then assert on Game.Output lines, World.s_objects, Application or Time. Where a test
 * needs Instantiate, it first takes the object out of the scene with World.MakePrefab.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The back key, the plugins and the scene and UI helpers.</summary>
public class AppTests {
	[Fact]
	public void BackKeyAsksToQuitInTheMenuCallsBackElsewhereOrReturnsToTheMenu(){
		Game.Load("EndGameMenu");
		BackKeyAndroid back = World.s_objects.First(g => g.name == "BackKey").GetComponent<BackKeyAndroid>();
		Receiver receiver = back.gameObject.AddComponent<Receiver>();
		// With a target set, the back key calls the named method on it, even though OnBack is
		// private, so calls becomes 1.
		back.scriptToCallOnBackKey = receiver;
		back.methodToCallOnBackKey = "OnBack";
		Program.Run("back");
		Assert.Equal(1, receiver.calls);
		back.scriptToCallOnBackKey = null;
		// With no target, the back key leads back to MainMenu, but only once the wait has run
		// frames.
		Program.Run("back");
		Program.Run("wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Program.Run("back");
		Assert.Contains("Alert: Exit game | Do you want to leave the game? | [Yes] [No]", Game.Output);
		Program.Run("answer No");
		// A Yes click that arrives after the alert was answered No, or after cancel, must not
		// quit; only a Yes to an open alert sets World.quit.
		EtceteraAndroidManager.alertButtonClicked("Yes");
		Program.Run("back");
		Program.Run("cancel");
		EtceteraAndroidManager.alertButtonClicked("Yes");
		Assert.False(World.quit);
		Program.Run("back");
		Program.Run("answer Yes");
		Assert.True(World.quit);
	}

	class Receiver : MonoBehaviour {
		public int calls;
		void OnBack(){ calls++; }
	}

	[Fact]
	public void AlertShowsTheMessageWithAnOkButton(){
		Game.Load("StartUp");
		CommonUI.Instance.ShowAlert("Saved", "Game");
		Assert.Contains("Alert: Game | Saved | [OK]", Game.Output);
	}

	[Fact]
	public void SharingSharesEachImageOnceAndRatesTheApp(){
		Game.Load("StartUp");
		string path = Path.Combine(Application.persistentDataPath, "screenshot.png");
		// Without a texture the screen is captured later, so nothing is shared until a frame runs;
		// the file then starts with the PNG signature.
		Sharing.ShareImage(null, "Share");
		Assert.Equal(0, Game.Count("Share image"));
		World.Step();
		Assert.Equal(1, Game.Count("Share image: " + path));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));
		Sharing.ShareImage(new Texture2D(4, 4, TextureFormat.RGB24, false), "Share");
		Assert.Equal(2, Game.Count("Share image: " + path));
		Sharing.ShareTextWithImage("Score 5", "Path", new Texture2D(4, 4, TextureFormat.RGB24, false));
		Assert.Equal(1, Game.Count("Share text: Score 5 | Path | " + path));
		Sharing.RateApp();
		Assert.Contains("Review page opened", Game.Output);
	}

	[Fact]
	public void LabelsShowTheirLanguageTextAndKeepTheirFont(){
		Game.Load("MainMenu");
		Font font = new Font();
		GameObject go = new GameObject("Label");
		go.AddComponent<TextMesh>().font = font;
		go.AddComponent<InternationalTextMeshLabel>().m_key = "Missing";
		World.Step();
		Assert.Equal("Tap to play", World.s_objects.First(g => g.name == "TapLabel").GetComponent<TextMesh>().text);
		Assert.Equal("Missing", go.GetComponent<TextMesh>().text);
		Assert.Same(font, go.GetComponent<TextMesh>().font);
	}

	[Fact]
	public void ButtonPlaysTheTapSound(){
		Game.Load("StartUp");
		new GameObject("Button").AddComponent<Button>().OnClickButton();
		Assert.Contains("Sound: buttonTap", Game.Output);
	}

	[Fact]
	public void ScaledGuiKeepsItsLayoutAtAnyResolution(){
		Screen.SetResolution(960, 1600, true);
		GUI2.ScaleGUI(500);
		Screen.SetResolution(480, 800, true);
		// 3.2 matches 1600 / 500, the height at scaling time over the argument, on both axes;
		// changing the resolution afterwards leaves the matrix as it was.
		Assert.Equal(3.2f, GUI.matrix.m00, 4);
		Assert.Equal(3.2f, GUI.matrix.m11, 4);
		GUI2.ResetGUI();
		Assert.Equal(Matrix4x4.identity, GUI.matrix);
	}

	[Fact]
	public void TargetFpsSetsTheFrameLength(){
		Game.Load("StartUp");
		GameObject prefab = World.MakePrefab(new GameObject("FPS"));
		prefab.AddComponent<TargetFPS>().FPS = 30;
		// Instantiate outside a scene build wakes the clone at once, so the frame rate is already
		// 30 when the step computes deltaTime: 1 / 30 rather than 1 / 60.
		Object.Instantiate(prefab);
		World.Step();
		Assert.Equal(1 / 30f, Time.deltaTime, 5);
	}

	[Fact]
	public void TouchableCatchesEveryRayAndDrawsNothing(){
		Game.Load("StartUp");
		Touchable touchable = new GameObject("Touch").AddComponent<Touchable>();
		// The point lies off the 480 x 800 screen yet still hits, and unlike the base Graphic's
		// four-vertex quad nothing is filled.
		Assert.True(touchable.Raycast(new Vector2(-5, 900), null));
		Assert.Empty(touchable.vertices);
	}

	[Fact]
	public void SceneHelpersLoadPreloadCreateAndKeepObjects(){
		Game.Load("EndGameMenu");
		CommonApp.Scenes loaded = CommonApp.Scenes.Other;
		CommonApp.Instance.onSceneLoaded = s => loaded = s;
		GameObject prefab = World.MakePrefab(new GameObject("Loader"));
		LoadScene load = prefab.AddComponent<LoadScene>();
		load.loadOnAwake = load.loadAdditive = true;
		load.sceneToLoad = CommonApp.Scenes.MainMenu;
		// Instantiating wakes the loader at once, so onSceneLoaded fires before any frame; the
		// additive load adds MainMenu's TapLabel but keeps EndGameMenu as the level name.
		Object.Instantiate(prefab);
		Assert.Equal(CommonApp.Scenes.MainMenu, loaded);
		World.Step();
		Assert.Equal("EndGameMenu", Application.loadedLevelName);
		Assert.NotNull(World.s_objects.FirstOrDefault(g => g.name == "TapLabel"));

		new GameObject("Kept").AddComponent<DontDestroyOnLoad>();
		Action activate = CommonApp.LoadSceneAsyncPreloading(CommonApp.Scenes.EndGameMenu);
		// While the preload is held back, half a second passes with no scene change; after
		// activate, one frame runs a single load that destroys TapLabel but keeps the object
		// marked to survive.
		Program.Wait(0.5f);
		Assert.NotNull(World.s_objects.FirstOrDefault(g => g.name == "TapLabel"));
		activate();
		World.Step();
		Assert.Null(World.s_objects.FirstOrDefault(g => g.name == "TapLabel"));
		Assert.NotNull(World.s_objects.FirstOrDefault(g => g.name == "Kept"));

		GameObject parent = new GameObject("Parent");
		parent.transform.localScale = new Vector3(4, 4, 1);
		GameObject child = World.MakePrefab(new GameObject("Child") { layer = 5, tag = "Wall" });
		child.transform.localPosition = new Vector3(1, 2);
		GameObject made = CommonApp.CreateObject(parent, child);
		Assert.Equal(new Vector3(1, 2), made.transform.localPosition);
		Assert.Equal(Vector3.one, made.transform.localScale);
		Assert.Equal(5, made.layer);
		LocalizeAllCharacters characters = made.AddComponent<LocalizeAllCharacters>();
		World.Step();
		// The component removes itself within a frame while its object stays; once destroyed it
		// compares equal to null, as Unity objects do.
		Assert.True(characters == null && made != null);
	}
}
