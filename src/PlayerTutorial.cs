/*
 * Runs the title-screen demo. The player shrinks in, then moves forward and turns 90 degrees at
 * each trigger it enters, replaying the tap hint each time. A click, or the ninth trigger contact,
 * calls Play, which grows the player out and loads GameScene. m_ready controls both movement and
 * Play, so Play acts only once, after the intro ends.
 */
using UnityEngine;
using System.Collections;

public class PlayerTutorial : MonoBehaviour {
    public GameObject tapLabel;

    private Transform m_transform;
    private bool m_ready;
    private int m_collisionCounter;
    private BoxCollider2D m_colliderComponent;
    private TweenAlpha m_tweenTapA;
    private TweenScale m_tweenTapS;

    [Range(15, 35)]
    public int speed = 15;

    public void Play()
    {
        if (m_ready)
        {
            PathUI.AudioManager.Instance.PlayStart();
            StartCoroutine(AnimateOutPlayer());
            m_ready = false;
        }
    }

    private void Awake()
    {
        m_transform = transform;
        m_colliderComponent = GetComponent<BoxCollider2D>();
        // The collider stays off until the intro ends, so contacts during the shrink are not
        // counted.
        m_colliderComponent.enabled = false;
        m_tweenTapA = tapLabel.GetComponent<TweenAlpha>();
        m_tweenTapS = tapLabel.GetComponent<TweenScale>();
    }

	void Start () {
        StartCoroutine(AnimateInPlayer());
	}
	
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Play();
        }
	}

    private void FixedUpdate()
    {
        if (m_ready)
        {
            // Moves at speed units per second, using the fixed physics step.
            m_transform.position += m_transform.right * speed * Time.fixedDeltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        m_collisionCounter ++;
        // The ninth contact starts the game as a tap would. Later contacts still rotate the player
        // but play no hint.
        if (m_collisionCounter == 9)
        {
            Play();
        }
        if ( m_collisionCounter < 9)
        {
            m_tweenTapA.ResetToBeginning();
            m_tweenTapA.PlayForward();
            m_tweenTapS.ResetToBeginning();
            m_tweenTapS.PlayForward();
            PathUI.AudioManager.Instance.PlayTap();
        }
            
        m_transform.Rotate(0, 0, -90);
    }

    private IEnumerator AnimateInPlayer()
    {
        // Starts at 170 times normal size and shrinks by about 330 per second, so it reaches
        // normal size in roughly half a second.
        float i = 170f;
        while (i >= 1f)
        {
            transform.localScale = Vector3.one * i;
            yield return null;
            i -= 330f * Time.smoothDeltaTime;

        }
        transform.localScale = Vector3.one;
        m_ready = true;
        m_colliderComponent.enabled = true;
    }

    private IEnumerator AnimateOutPlayer()
    {
        float i = 1f;
        while (i <= 170f)
        {
            transform.localScale = Vector3.one * i;
            yield return null;
            i += 330f * Time.smoothDeltaTime;
        }
        Application.LoadLevel("GameScene");
    }
}
