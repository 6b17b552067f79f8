/*
 * Moves the player along its local right axis every frame and turns it 90 degrees clockwise on a
 * tap or click. Overlapping Wall triggers are counted; once that count falls back to zero after
 * any contact, PlayerDie runs. PlayerDie raises the static crash and die events, then either plays
 * the game-over animation or, if a checkpoint is saved, calls GameManager.Restart. Level runs
 * SetSpeed as a coroutine to blend speed changes.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {
	/// <summary>
	/// Taps that come within 0.04 seconds of the last accepted tap are ignored.
	/// </summary>
	private const float TAP_DELAY_TIME = 0.04f;

	public delegate void EventRegister();
	
	public static event EventRegister	OnTapRegister;
	public static event EventRegister	OnDieRegister;
    public static event EventRegister OnCrashRegister;

    private bool crossed;
    private int crossCounter;

    private CircleCollider2D	m_colliderComponent;
	private Transform			m_transform;

	private float m_currentSpeed = 20;
	private float lastTap;

    private Trail m_trail;

    public IEnumerator SetSpeed(int speed, int currentSpeed = -1)
    {
        float time = 2f;

        float elapsedTime = 0;

        // A positive currentSpeed sets the starting point; the default -1 starts from the current
        // speed.
        float startSpeed = (currentSpeed > 0) ? currentSpeed : m_currentSpeed;

        while (elapsedTime < time)
        {
            // Blends linearly over two seconds of scaled time; for example, going from 20 to 24,
            // the speed is about 22 after one second.
            m_currentSpeed = Mathf.Lerp(startSpeed, speed, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }

	private void Awake(){
		m_transform 			= transform;
		m_colliderComponent		= GetComponent<CircleCollider2D>();
        m_trail                 = GetComponent<Trail>();
	}

	private void OnEnable(){
		m_colliderComponent.enabled = true;
	}

	private void OnDisable(){
		m_colliderComponent.enabled = false;
	}

	
	private void Update() {
        // The player is safe while it overlaps at least one Wall trigger. After the first contact,
        // leaving all of them kills it.
        if (crossCounter == 0 && crossed)
        {
            PlayerDie();
        }
        if (enabled){
			GetInput 	();
			Move		();
		}
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Wall"))
        {
            crossed = true;
            crossCounter++;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Wall"))
        {
            crossCounter--;
        }
    }

    private void PlayerDie()
    {
        Time.timeScale = 1;
        // Disabling the component stops Update, so PlayerDie runs once; OnDisable also turns off
        // the collider.
        enabled = false;

        if (OnCrashRegister != null)
        {
            OnCrashRegister();
        }

        // With no checkpoint, the game-over animation plays after the trail effect. With a
        // checkpoint, GameManager.Restart is called after 0.2 seconds.
        if (CheckPointPU.data == null)
        {
            if (OnDieRegister != null)
            {
                OnDieRegister();
            }
            StartCoroutine(JumpToGameOver());
            PathUI.AudioManager.Instance.PlayDie();
        }
        else
        {
            StartCoroutine(JumpToCheckPoint());
            PathUI.AudioManager.Instance.PlayCheckpointCrash();
			// Keeps the score reached before the crash in GameManager.m_tempScore.
			GameManager.m_tempScore = DataManager.m_score;
        }
    }

    private IEnumerator JumpToGameOver()
    {
        m_trail.Accelerate();
        yield return new WaitForSeconds(0.3f);
        AnimateOUT anim = GetComponent<AnimateOUT>();
        // Enabling AnimateOUT runs its OnEnable, which grows the player and then calls GameOver.
        anim.enabled = true;
    }

    private IEnumerator JumpToCheckPoint()
    {
        yield return new WaitForSeconds(0.2f);
        GameManager.Instance.Restart();
    }
	
	private void Move(){
		// m_currentSpeed is in units per second along the facing direction.
		m_transform.position += m_transform.right * m_currentSpeed * Time.smoothDeltaTime;
	}
	
	private void Turn(){
		PathUI.AudioManager.Instance.PlayTap();

		if(OnTapRegister != null) {
			OnTapRegister();
		}
		
		// Rotating by -90 around z is a clockwise quarter turn.
		m_transform.Rotate(0,0,-90);
	}

	private void GetInput(){
        int touchCount = Input.touchCount;
        int touchTurn = 0;
        for (int i = 0; i < touchCount; i++ )
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                touchTurn++;
            }
        }
        if (touchTurn > 0 || Input.GetMouseButtonDown(0))
        {
                // Several touches in one frame give a single turn. For example, if the last tap
                // was at 1.00 s, a tap at 1.03 s is dropped and one at 1.05 s turns.
                if (lastTap < Time.time - TAP_DELAY_TIME)
                {
                    lastTap = Time.time;
                    Turn();
                }
		}
		

}
}
