/*
 * Runs whole scenes through Game: Load or Play gives a fresh run, Program.Wait and World.Step move
 * time on, and World.Tap acts as the player's input. Each test then checks positions, settings,
 * saved prefs, or the "Sound:" and "Leaderboard:" lines in the printed output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The title and the run, from the host's scenes.</summary>
public class RunTests {
	[Fact]
	public void StartUpLoadsTheMainMenuAfterASecond(){
		Game.Load("StartUp");
		// Starts at Other, so the last assertion shows that the callback really ran.
		CommonApp.Scenes loaded = CommonApp.Scenes.Other;
		CommonApp.Instance.onSceneLoaded = s => loaded = s;
		// Checks at 0.9 s and 1.1 s, one on each side of the one-second change of scene.
		Program.Wait(0.9f);
		Assert.Equal("StartUp", Application.loadedLevelName);
		Program.Wait(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(CommonApp.Scenes.MainMenu, loaded);
	}

	[Fact]
	public void TitleDotTurnsAtEachCornerAndTheNinthContactStartsTheGame(){
		Game.Load("MainMenu");
		Program.Wait(0.6f);
		Assert.Equal(Vector3.one, Game.Player.transform.localScale);
		Program.Wait(0.7f);
		Assert.Equal(270, Game.Heading);
		Assert.Equal(1, Game.Count("Sound: tap"));
		Assert.True(World.s_objects.First(g => g.name == "TapLabel").GetComponent<TextMesh>().color.a < 1);
		Game.Until(() => Application.loadedLevelName == "GameScene", 12);
		// Eight corner contacts play tap, and the ninth plays start instead and opens GameScene.
		Assert.Equal(8, Game.Count("Sound: tap"));
		Assert.Equal(1, Game.Count("Sound: start"));
	}

	[Fact]
	public void RunBuildsRoomsMovesCyclesAndTurnsOnATap(){
		Game.Play();
		World.Step();
		var cells = Game.Cells;
		Assert.Equal(12, cells.Count);
		Assert.Equal(new Vector3(-30, 30), cells[1].transform.position);
		for(int i = 2; i < cells.Count; i++){
			Vector3 last = cells[i - 1].transform.position, d = cells[i].transform.position - last;
			// Half the two widths plus d.x is how far the rooms overlap when the new room lies to
			// the left. Two rooms 30 wide, 20 units apart (d.x = -20), give 30 - 20 = 10.
			float crossX = (cells[i - 1].transform.localScale.x + cells[i].transform.localScale.x) / 2 + d.x;
			// The same overlap along y, with the sign turned because each new room lies higher up.
			float crossY = (cells[i - 1].transform.localScale.y + cells[i].transform.localScale.y) / 2 - d.y;
			Assert.InRange(crossX, 6, 14);
			Assert.InRange(crossY, 6, 14);
		}
		Program.Wait(0.6f);
		Vector3 start = Game.Player.transform.position;
		Program.Wait(1f);
		Assert.True(Game.Player.transform.position.x < start.x - 10 && Game.Player.transform.position.y > start.y + 10);
		Assert.True(cells[0].visited && cells[1].visited);
		// Two more rooms exist once the first two have been visited.
		Assert.Equal(14, Game.Cells.Count);
		World.Tap();
		World.Step();
		Assert.Equal(45, Game.Heading);
		Assert.NotEmpty(World.s_objects.First(g => g.name == "Trail").GetComponent<MeshFilter>().mesh.vertices);
	}

	[Fact]
	public void TrailDropsExpiredCornersAndGoesWithTheDot(){
		Game.Play(true);
		Program.Wait(0.7f);
		Transform player = Game.Player.transform;
		// A one-second lifetime makes the corners expire during the 1.2 s wait below.
		player.GetComponent<Trail>().lifeTime = 1;
		Program.Wait(1.2f);
		GameObject trail = World.s_objects.First(g => g.name == "Trail");
		Mesh mesh = trail.GetComponent<MeshFilter>().mesh;
		for(int i = 0; i < 4; i++){
			// Turns of +2 and -2 degrees in turn add corners to the trail and leave the heading
			// where it was.
			player.rotation *= Quaternion.Euler(0, 0, i % 2 == 0 ? 2 : -2);
			World.Step();
		}
		int withCorners = mesh.vertices.Length;
		Program.Wait(1.2f);
		Assert.True(mesh.vertices.Length < withCorners);
		Material material = trail.renderer.material;
		Object.Destroy(player.gameObject);
		World.Step();
		// Unity's == null is true for destroyed objects, so this shows the trail and its material
		// go when the dot is destroyed.
		Assert.True(trail == null && material == null);
	}

	[Fact]
	public void LeavingEveryRoomEndsTheRunAndKeepsTheBestScore(){
		Game.Play();
		Program.Wait(2f);
		int score = DataManager.m_score;
		World.Tap();
		Game.Until(() => Application.loadedLevelName == "EndGameMenu", 3);
		Assert.Equal(1, Game.Count("Sound: die"));
		// Load deletes the prefs file, so this run's score is the first best and is saved as
		// BestScore.
		Assert.Equal(score, DataManager.GetBestScore());
		Assert.Equal(score, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void ScorePickupsCountShowAndReportAndTheFirstBestIsSaidOnce(){
		Game.Play(true);
		Program.Wait(0.7f);
		Assert.Equal(1, DataManager.m_score);
		Assert.Contains("Leaderboard: score 1", Game.Output);
		// The first best adds a second line to the score text.
		Assert.Equal("1\nNew best score!", World.s_objects.First(g => g.GetComponent<Score>() != null).GetComponent<TextMesh>().text);
		Game.Until(() => DataManager.m_score == 2, 3);
		Assert.Equal(2, Game.Count("Sound: scoreIN"));
		// The newest score text shows just "2", so the best-score message is not repeated.
		Assert.Equal("2", World.s_objects.Last(g => g.GetComponent<Score>() != null).GetComponent<TextMesh>().text);
	}

	[Fact]
	public void EvasivePickupScoresOnlyFromItsGateHeading(){
		Game.Play();
		Program.Wait(0.7f);
		ScoreEvasivePU pickup = World.s_objects.Select(g => g.GetComponent<ScoreEvasivePU>()).First(p => p != null);
		// The gate heading is the gate object's z angle plus 45.
		int gate = Mathf.RoundToInt(pickup.gateObject.transform.rotation.eulerAngles.z) + 45;
		Transform player = Game.Player.transform;
		player.rotation = Quaternion.Euler(0, 0, gate + 90);
		Vector3 placed = pickup.transform.position = player.position;
		// At 90 degrees off the gate, the pickup ends up more than 1 unit from where it was
		// placed.
		Program.Wait(0.1f);
		Assert.Equal(1, DataManager.m_score);
		Assert.True((pickup.transform.position - placed).magnitude > 1);
		// The pickup is moved 50 units away for one step before it is placed on the dot again.
		pickup.transform.position = player.position + new Vector3(50, 0);
		World.Step();
		player.rotation = Quaternion.Euler(0, 0, gate);
		pickup.transform.position = player.position;
		World.Step();
		Assert.Equal(2, DataManager.m_score);
	}

	[Fact]
	public void SlowPickupHalvesTimeForFiveScaledSeconds(){
		Game.Play(true);
		Program.Wait(0.7f);
		GameObject slow = Object.Instantiate(Game.Cells[0].timeSlowPU, Game.Player.transform.position, Quaternion.identity) as GameObject;
		slow.transform.parent = Game.Cells[0].transform;
		World.Step();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(2, Game.Player.transform.Find("glow sprite").localScale.x);
		// At half speed, 9.6 s is 4.8 scaled seconds, still under five, so only the warning has
		// played.
		Program.Wait(9.6f);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Contains("Sound: slowWarn", Game.Output);
		// Another 0.6 s brings it to 5.1 scaled seconds, past the end of the slow.
		Program.Wait(0.6f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Sound: slowOUT", Game.Output);
	}

	[Fact]
	public void CheckpointRestartsTheRunThereWithTheSameRoomsAndScore(){
		Game.Play(true);
		Game.Until(() => CheckPointPU.data != null, 30);
		int score = DataManager.m_score;
		Vector3 at = CheckPointPU.data.cPposition;
		var rooms = Game.Cells.ToDictionary(c => c.roomID, c => c.transform.position);
		// A new GameManager instance shows that the run has restarted.
		GameManager before = GameManager.Instance;
		Program.Wait(0.3f);
		World.Tap();
		Game.Until(() => GameManager.Instance != before, 3);
		World.Step();
		Assert.True((Game.Player.transform.position - at).magnitude < 1);
		// The restart holds one less than the score read after the checkpoint was taken.
		Assert.Equal(score - 1, DataManager.m_score);
		Assert.All(Game.Cells, c => Assert.Equal(rooms[c.roomID], c.transform.position));
		Assert.Null(CheckPointPU.data);
	}
}
