/*
 * A power-up that halves Time.timeScale when touched, while the player's glow blinks. The static
 * m_activated counts triggered pickups that are still alive. When a slowdown ends, normal time
 * returns only if it is the only one counted, so taking more pickups extends the effect. Blink
 * runs until timeScale is no longer 0.5, then destroys the pickup, and its OnDisable lowers the
 * counter.
 */
using UnityEngine;
using System.Collections;

public class TimeSlowPU : MonoBehaviour {
    public static bool showTutorial = true;
    public GameObject Title;
    public GameObject Up;
    public GameObject Down;


    /// <summary>
    /// Static, so all instances share it; each triggered pickup adds one, and each triggered pickup
    /// that is disabled or destroyed removes one.
    /// </summary>
    private static int m_activated;
    
    private Transform m_playerGlow;
    private SpriteRenderer m_glowSprite;

    private bool m_triggered;

    private void Awake()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if( player == null){
            Debug.LogError("No player found");
        }
        m_playerGlow = player.transform.Find("glow sprite");
    }

    private void OnTriggerEnter2D()
    {
        if (!m_triggered)
        {
            if (showTutorial)
            {
                showTutorial = false;
                ShowTitle();
            }
            StartCoroutine(EnterAnimation());
            StartCoroutine(TimeSlowDown());
            StartCoroutine(Blink());
            m_triggered = true;
            PathUI.AudioManager.Instance.PlaySlowIN();
            GameNetServices.Instance.RegisterSlowPU();
        }
    }



    private void OnDisable()
    {
        if(m_triggered)
            m_activated--;

    }



    private IEnumerator TimeSlowDown()
    {
        // The waits below use scaled time, so 5 seconds of waiting last about 10 real seconds
        // while timeScale stays 0.5.
        Time.timeScale = 0.5f;
        m_activated++;
        transform.parent = transform.parent.parent;
        yield return new WaitForSeconds(4.5f);
        PathUI.AudioManager.Instance.PlaySlowWarn();
        yield return new WaitForSeconds(0.5f);
        // For example, take a second pickup 2 seconds after the first. The first sees a count of 2
        // and destroys itself, dropping the count to 1; the second later sees 1 and restores time.
        if (m_activated == 1)
        {
            Time.timeScale = 1.0f;
            PathUI.AudioManager.Instance.PlaySlowOUT();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private IEnumerator EnterAnimation()
    {
        SpriteRenderer UpRenderer = Up.GetComponent<SpriteRenderer>();
        SpriteRenderer DownRenderer = Down.GetComponent<SpriteRenderer>();
        Color UpColor = UpRenderer.color;
        Color DownColor = DownRenderer.color;
        float f = 1;
        while (f >= 0f)
        {
            UpColor.a = f;
            DownColor.a = f;
            UpRenderer.color = UpColor;
            DownRenderer.color = DownColor;
            Up.transform.position += Vector3.up * 0.1f;
            Down.transform.position += Vector3.down * 0.1f;
            transform.localScale += transform.localScale * 0.05f;
            yield return null;

            f -= 2f * Time.unscaledDeltaTime;
        }

        UpColor.a = 0;
        DownColor.a = 0;
        UpRenderer.color = UpColor;
        DownRenderer.color = DownColor;
    }

    private void ShowTitle()
    {
            GameObject temp = Instantiate(Title, transform.position, Quaternion.identity) as GameObject;
            TextComponent tempLabel = temp.GetComponent<TextComponent>();
            tempLabel.ShowText("Slow", TextAnchor.MiddleCenter, 1.5f, 2f, 2f);
    }

    private IEnumerator Blink()
    {
        // Doubles the glow size for the duration of the effect; it is reset after the loop.
        m_playerGlow.localScale = Vector3.one * 2f;
        m_glowSprite = m_playerGlow.GetComponent<SpriteRenderer>();
        Color glowColor = m_glowSprite.color;
        float blinkSpeed = 1f;

        // The loop checks the shared timeScale, so any code that changes time away from 0.5 ends
        // the blink.
        while (Time.timeScale == 0.5f)
        {
            // blinkSpeed grows by 0.7% per frame, about doubling every 100 frames, so PingPong
            // sweeps the alpha between 0 and 1 faster and faster.
            blinkSpeed *= 1.007f;

            float lerp = Mathf.PingPong(blinkSpeed, 1f);
            glowColor.a = Mathf.Lerp(0f, 1f, lerp);
            m_glowSprite.color = glowColor;
            
            yield return null;
        }

        m_playerGlow.localScale = Vector3.one;
        glowColor.a = 1f;
        m_glowSprite.color = glowColor;

        Destroy(gameObject);
    }
}
