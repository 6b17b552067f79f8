/*
 * Shrinks the player from 150 times its size to normal in about half a second when the scene
 * starts, then enables PlayerControl. When a checkpoint is saved, the shrink is skipped and
 * control is enabled at once.
 */
using UnityEngine;
using System.Collections;

public class AnimateIN : MonoBehaviour {
    private	Transform 		m_transform;
    private PlayerControl pl;

	void Awake(){
		m_transform = transform;
        pl = GetComponent<PlayerControl>();
	}

	void Start () {
        if (CheckPointPU.data != null)
        {
            pl.enabled = true;
        }
        else
        {
            StartCoroutine(AnimatePlayer());
        }
    }

    private IEnumerator AnimatePlayer()
    {
        float i = 150f;
        while (i >= 1f)
        {
            m_transform.localScale = Vector3.one * i;
            yield return null;
            i -= 330f * Time.smoothDeltaTime;

        }
        m_transform.localScale = Vector3.one;
        pl.enabled = true;
    }
}
