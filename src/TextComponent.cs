using UnityEngine;
using System.Collections;

/// <summary>
/// A title that shows for a while, fades out and removes itself.
/// </summary>
public class TextComponent : MonoBehaviour {

	public void ShowText(string text, TextAnchor anchor, float characterSize, float showTime, float fadeTime){
		TextMesh label = GetComponent<TextMesh>();
		label.text = text;
		label.anchor = anchor;
		label.characterSize = characterSize;
		StartCoroutine(Fade(label, showTime, fadeTime));
	}

	private IEnumerator Fade(TextMesh label, float showTime, float fadeTime){
		Color color = label.color;
		float alpha = color.a;
		// Unscaled time, so slow time does not stretch it.
		for(float t = 0; t < showTime + fadeTime; t += Time.unscaledDeltaTime){
			color.a = alpha * Mathf.Clamp01((showTime + fadeTime - t) / fadeTime);
			label.color = color;
			yield return null;
		}
		Destroy(gameObject);
	}
}
