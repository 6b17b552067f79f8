/*
 * When enabled, turns off PlayerControl and grows the player from normal size to 150 times, about
 * 330 units per second, then calls GameManager.GameOver.
 */
using UnityEngine;
using System.Collections;

public class AnimateOUT : MonoBehaviour {
	private	Transform 		m_transform;

	
	void Awake(){
		m_transform = transform;
	}
	
	void OnEnable () {
		PlayerControl pl = GetComponent<PlayerControl>();
		pl.enabled = false;
		StartCoroutine(AnimatePlayer());
	}
	
	private IEnumerator AnimatePlayer(){
		float i = 1f;
		while(i <= 150f ){
			m_transform.localScale = Vector3.one * i;
			yield return null;
			i += 330f * Time.smoothDeltaTime;
		}
        GameManager.Instance.GameOver();
	}
}
