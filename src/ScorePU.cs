/*
 * Scores a point on the first trigger contact. It increments DataManager.m_score, shows a score
 * label at the pickup, plays a sound and reports to GameNetServices. Then four pieces fly apart
 * and fade before the pickup destroys itself. TriggerScore is protected so that subclasses such as
 * ScoreEvasivePU can score under their own conditions.
 */
using UnityEngine;
using System.Collections;

public class ScorePU : MonoBehaviour {
    public static bool showTutorial = true;
    public GameObject S1;
    public GameObject S2;
    public GameObject S3;
    public GameObject S4;

    public GameObject cellNumberPrefab;
    private GameObject m_cellNumber;
    private TextMesh m_cellText;

    /// <summary>
    /// Protected so that subclasses share the guard that lets each pickup score only once.
    /// </summary>
    protected bool m_triggered = false;

    private void OnTriggerEnter2D()
    {
        TriggerScore();
    }

    protected void TriggerScore()
    {
        if (!m_triggered)
        {
            StartCoroutine(EnterAnimation());
            DataManager.m_score++;
            ShowScore(DataManager.m_score);
            m_triggered = true;
            PathUI.AudioManager.Instance.PlayScoreIN();
            GameNetServices.Instance.RegisterScoreUpdate();
        }
    }

    private void ShowScore(int number)
    {
        m_cellNumber = Instantiate(cellNumberPrefab) as GameObject;
        m_cellNumber.transform.parent = transform.parent;
        m_cellNumber.transform.position = transform.position + new Vector3(0, 0, 0);
        Score sc = m_cellNumber.GetComponent<Score>();
        sc.Show(number);
    }

    private IEnumerator EnterAnimation()
    {
        SpriteRenderer S1Renderer = S1.GetComponent<SpriteRenderer>();
        SpriteRenderer S2Renderer = S2.GetComponent<SpriteRenderer>();
        SpriteRenderer S3Renderer = S3.GetComponent<SpriteRenderer>();
        SpriteRenderer S4Renderer = S4.GetComponent<SpriteRenderer>();
        Color SColor = S1Renderer.color;

            float f = 1f;
            while (f >= 0f)
            {
                SColor.a = f;
                S1Renderer.color = SColor;
                S2Renderer.color = SColor;
                S3Renderer.color = SColor;
                S4Renderer.color = SColor;
                S1.transform.position += Vector3.up * 0.1f;
                S2.transform.position += Vector3.down * 0.1f;
                S3.transform.position += Vector3.right * 0.1f;
                S4.transform.position += Vector3.left * 0.1f;
                // Grows 5% per frame, so growth depends on frame rate; for example, about 30
                // frames at 60 fps compound to roughly 4.3 times the size.
                transform.localScale += transform.localScale * 0.05f;
                yield return null;

                // Uses a half-second fade in unscaled time, so a slowdown does not lengthen it.
                f -= 2f * Time.unscaledDeltaTime;
            }

            // Sets alpha to 0 because the last step inside the loop can leave it slightly above
            // zero.
            SColor.a = 0;
            S1Renderer.color = SColor;
            S2Renderer.color = SColor;
            S3Renderer.color = SColor;
            S4Renderer.color = SColor;

        Destroy(gameObject);
    }
}
