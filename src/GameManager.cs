using UnityEngine;

/// <summary>
/// Ends or restarts a run; sits beside Level.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager Instance { get; private set; }
	public static int m_tempScore;

	void Awake(){
		Instance = this;
	}

	public void GameOver(){
		DataManager.SaveBestScore();
		CommonApp.LoadScene(CommonApp.Scenes.EndGameMenu, false);
	}

	public void Restart(){
		Application.LoadLevel(Application.loadedLevelName);
	}
}
