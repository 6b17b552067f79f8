// Stand-in for NGUI's tweens: UITweener, TweenAlpha and TweenScale, played over their duration in Update.
using System;
using UnityEngine;

/// <summary>
/// As in NGUI, a tween plays while it is enabled: PlayForward enables it and it disables itself
/// at the end.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;

	private float m_factor;

	public void ResetToBeginning(){
		m_factor = 0f;
		OnUpdate(0f);
	}

	public void PlayForward(){
		Console.WriteLine("Tween: " + GetType().Name + " on " + name + " played forward");
		enabled = true;
	}

	void Update(){
		m_factor = duration > 0f ? Mathf.Clamp01(m_factor + Time.deltaTime / duration) : 1f;
		OnUpdate(m_factor);
		if(m_factor >= 1f)
			enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor){
		float alpha = Mathf.Lerp(from, to, factor);
		TextMesh label = GetComponent<TextMesh>();
		if(label != null){
			Color c = label.color;
			c.a = alpha;
			label.color = c;
		}else{
			Color c = renderer.material.color;
			c.a = alpha;
			renderer.material.color = c;
		}
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor){
		transform.localScale = from + (to - from) * factor;
	}
}
