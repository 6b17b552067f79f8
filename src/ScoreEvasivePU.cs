/*
 * A score pickup that scores only when entered at one angle; otherwise it is pushed along the
 * colliding object's heading for as long as they touch. Start picks one of four gate rotations,
 * and the accepted angle is that rotation plus 45 degrees.
 */
using UnityEngine;
using System.Collections;

public class ScoreEvasivePU : ScorePU {
    public GameObject gateObject;

    private const float DEG_TO_RAD = Mathf.PI / 180;

    private float rotation;
	private Level level;
    private Vector3 direction;
    private bool touching;

    private void Awake()
    {
		level = GameManager.Instance.GetComponent<Level>();
    }

    void Start()
    {
        rotation = Random.Range(0, 4) * 90;
        gateObject.transform.Rotate(new Vector3(0, 0, rotation));
        rotation += 45;
        transform.parent = transform.parent.parent;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        touching = true;
        // The angle is rounded to whole degrees so that small float errors in eulerAngles do not
        // break the exact comparison with rotation.
        int angle = Mathf.RoundToInt(other.transform.rotation.eulerAngles.z);
        float radians = DEG_TO_RAD * angle;
        direction = new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0);
        if(angle == rotation){
            TriggerScore();
        }
        else{
            StartCoroutine(Move());
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        touching = false;
    }

    private IEnumerator Move()
    {
        while (touching)
        {
            // Pushes at the level's current player speed, so the pickup keeps pace with the object
            // pushing it.
            transform.position += direction * level.settings.playerSpeed * Time.smoothDeltaTime;

            yield return null;
        }
			
    }
}
