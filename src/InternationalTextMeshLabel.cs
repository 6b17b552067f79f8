using UnityEngine;

/// <summary>A text label font that won't change when the language of the app changes</summary>
public class InternationalTextMeshLabel : MonoBehaviour 
{
	#region Variables

	/// <summary>the variable of the key to localize the text</summary>
	public string m_key;
	
	private enum caseFormat
	{
		/// <summary>no change in the text</summary>
		Original,
		
		/// <summary>all the text will be set to it's uppercase equivalent letters</summary>
		Uppercase,
		
		/// <summary>all the text will be set to it's lowercase equivalent letters</summary>
		Lowercase,
	};
	
	/// <summary>the case format to apply to the text</summary>
	[SerializeField]
	private caseFormat useCase = caseFormat.Original;
	
	#endregion
	
	#region Methods

	// Use this for initialization
	void Start () 
	{
		TextMesh meshLabel = GetComponent<TextMesh>();
		if( meshLabel )
		{
			// Keeps the TextMesh's own font when the localization manager returns none.
			Font f = LocalizationManager.GetInstance().GetFont();

			if(f != null) meshLabel.font = f;
			
			// Text is resolved once in Start, so later language changes aren't picked up.
			string text = LocalizationManager.GetInstance().GetText( m_key );
			
			// ToUpper and ToLower use the current culture's casing rules.
			if(useCase == caseFormat.Uppercase)
				text = text.ToUpper();
			else if(useCase == caseFormat.Lowercase)
				text = text.ToLower();

			meshLabel.text = text;
		}		
	}

	#endregion
}
