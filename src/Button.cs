/*
 * Base click handler: OnClickButton plays the tap sound first, then calls ClickButton, which
 * subclasses override.
 */
using UnityEngine;
using PathUI;

public class Button 
	: MonoBehaviour 
{
	#region Variables

	[SerializeField]
	private bool dontPlayUISound;

	#endregion

	#region Methods

	public virtual void ClickButton()
	{
	}

	public void OnClickButton()
	{
		PlayUISound();
		ClickButton();
	}

	public void PlayUISound()
	{
		// Stays silent when dontPlayUISound is set or no AudioManager instance exists.
		if(!dontPlayUISound && AudioManager.Instance != null) AudioManager.Instance.PlayOne(AudioManager.UI_Sounds.ButtonTap);
	}
	#endregion
}
