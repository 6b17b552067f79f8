/*
 * Saves a snapshot of the run when the player passes a checkpoint portal, and clears it when a
 * portal at the saved position is passed again. CheckPoint records the player pose, the level
 * seed, the score minus one and the Wall cell's settings, call count, room ID, position and scale.
 * The static CheckPointPU.data holds the snapshot, and Level, AnimateIN and PlayerControl read it
 * after a crash.
 */
using UnityEngine;
using System.Collections;

public class CheckPoint
{
    public int cPlevel;
    public Vector3 cPposition;
    public Quaternion cProtation;
    public int cPrandomSeed;
    public Vector3 cellPosition;
    public Vector3 cellSize;
    public int rCalls;
    public int m_score;
    public Vector3 cPcell;
    public Generator.Settings cellSetting;

    public CheckPoint(Vector3 position, Quaternion rotation, Vector3 cPcellPosition)
    {
        cPposition = position;
        cProtation = rotation;
        cPrandomSeed = Level.randomSeed;
        cPcell = cPcellPosition;
        // One point is taken off the saved score; for example, a score of 12 is saved as 11.
        m_score = DataManager.m_score - 1;

        // Uses an object tagged Wall. It needs a Cell component, or reading c.cellSetting throws.
        GameObject go = GameObject.FindGameObjectWithTag("Wall");

        Cell c = go.GetComponent<Cell>();

        cellSetting = new Generator.Settings(c.cellSetting);
        rCalls = c.rCalls;
        cPlevel = c.roomID;
        cellPosition = go.transform.position;
        cellSize = go.transform.localScale;
    }
}

public class CheckPointPU : MonoBehaviour {
    /// <summary>
    /// Static, so the Checkpoint title is shown only for the first portal touched while the value
    /// stays false.
    /// </summary>
    public static bool showTutorial = true;
    /// <summary>
    /// A null value means there is no active checkpoint. Because it is static, it outlives the
    /// scene restart that PlayerControl requests.
    /// </summary>
    public static CheckPoint data;
    public GameObject Title;
    public GameObject Glow;

    /// <summary>
    /// Each portal instance reacts only to its first trigger contact.
    /// </summary>
    private bool m_triggered;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!m_triggered)
        {
            m_triggered = true;
            // Touching a portal at exactly the saved position fades it out and clears the
            // snapshot, so a later crash leads to game over instead of a restart.
            if (data != null && data.cPposition == transform.position)
            {
                StartCoroutine(ExitAnimation());
                data = null;
            }
            else
            {
                if (showTutorial)
                {
                    showTutorial = false;
                    ShowTitle();
                }
                StartCoroutine(EnterAnimation());
                // Saves the colliding object's rotation and the parent cell's position; Level
                // compares cPcell with cell positions to mark earlier cells as visited.
                data = new CheckPoint(transform.position, other.transform.rotation, transform.parent.position);
                PathUI.AudioManager.Instance.PlayCheckpointIN();
            }
        }

    }

    private IEnumerator EnterAnimation()
    {
        float f = 0;
        SpriteRenderer GlowRenderer = Glow.GetComponent<SpriteRenderer>();
        Color GlowColor = GlowRenderer.color;
        while (f <= 1f)
        {
            GlowColor.a = f;
            GlowRenderer.color = GlowColor;
            // Scale goes from 1 to 3 divided by the parent's scale, so the world size does not
            // depend on the cell size. For example, at f = 0.5 in a cell 20 wide, x is 2/20 = 0.1.
            transform.localScale = new Vector3((2 * f + 1) / transform.parent.localScale.x, (2 * f + 1) / transform.parent.localScale.y, 2f);
            yield return null;

            // Uses unscaled time, so the half-second fade runs at full speed even when timeScale
            // is halved.
            f += 2f * Time.unscaledDeltaTime;
        }
    }
    private IEnumerator ExitAnimation()
    {
        float f = 1;
        SpriteRenderer GlowRenderer = Glow.GetComponent<SpriteRenderer>();
        SpriteRenderer PortalRenderer = GetComponent<SpriteRenderer>();
        Color GlowColor = GlowRenderer.color;
        Color PortalColor = PortalRenderer.color;
        while (f >= 0f)
        {
            GlowColor.a = f;
            PortalColor.a = f;
            GlowRenderer.color = GlowColor;
            PortalRenderer.color = PortalColor;
            transform.localScale = new Vector3((2 * f + 1) / transform.parent.localScale.x, (2 * f + 1) / transform.parent.localScale.y, 2f);
            yield return null;

            // Fades at a rate of 1 per second, so the exit takes about one second of unscaled
            // time.
            f -= 1f * Time.unscaledDeltaTime;
        }
    }

    private void ShowTitle()
    {
            GameObject temp = Instantiate(Title, transform.position, Quaternion.identity) as GameObject;
            TextComponent tempLabel = temp.GetComponent<TextComponent>();
            tempLabel.ShowText("Checkpoint", TextAnchor.UpperCenter, 1.0f, 2f, 2f);
    }
}
