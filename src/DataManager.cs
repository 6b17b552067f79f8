using UnityEngine;

/// <summary>
/// The score of the run, and the best score kept in PlayerPrefs.
/// </summary>
public static class DataManager {
	private const string BEST_SCORE_KEY = "BestScore";

	public static int m_score;

	public static int GetBestScore(){
		return PlayerPrefs.GetInt(BEST_SCORE_KEY, 0);
	}

	public static void SaveBestScore(){
		if(m_score > GetBestScore()){
			PlayerPrefs.SetInt(BEST_SCORE_KEY, m_score);
			PlayerPrefs.Save();
		}
	}
}
