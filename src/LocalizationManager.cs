using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The texts of the machine's language, read from Resources/Localization/&lt;language&gt;.xml,
/// English when there is none.
/// </summary>
public class LocalizationManager {
	private static LocalizationManager s_instance;

	private string m_language;
	private Dictionary<string, string> m_texts = new Dictionary<string, string>();

	public static LocalizationManager GetInstance(){
		if(s_instance == null)
			s_instance = new LocalizationManager();
		return s_instance;
	}

	private LocalizationManager(){
		m_language = Application.systemLanguage.ToString();
		TextAsset asset = Resources.Load("Localization/" + m_language) as TextAsset;
		if(asset == null){
			m_language = SystemLanguage.English.ToString();
			asset = Resources.Load("Localization/" + m_language) as TextAsset;
		}
		// Each element's text is kept under its tag name.
		TinyXmlReader reader = new TinyXmlReader(asset.text);
		while(reader.Read()){
			if(reader.isOpeningTag)
				m_texts[reader.tagName] = reader.content;
		}
	}

	/// <summary>The text of key, or the key itself when there is none.</summary>
	public string GetText(string key){
		string text;
		return m_texts.TryGetValue(key, out text) ? text : key;
	}

	/// <summary>The language's font, or null where it has none.</summary>
	public Font GetFont(){
		return Resources.Load("Fonts/" + m_language) as Font;
	}
}
