using UnityEngine;

/// <summary>
/// The number shown where a score pickup was taken.
/// </summary>
public class Score : MonoBehaviour {
	/// <summary>Set once a run has said that it beat the best score.</summary>
	public static bool bestScoreShown;

	public void Show(int number){
		TextMesh label = GetComponent<TextMesh>();
		label.text = number.ToString();
		if(!bestScoreShown && number > DataManager.GetBestScore()){
			bestScoreShown = true;
			label.text += "\n" + LocalizationManager.GetInstance().GetText("NewBestScore");
		}
	}
}
