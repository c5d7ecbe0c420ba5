/*
 * Holds the game's current mode as a scene-wide singleton that other scripts read and write
 * directly. Each frame it sets Time.timeScale from the mode, counts toward the game over panel
 * while Dead, and toggles pause on Escape. When pausing it remembers the mode to return to.
 */
using UnityEngine;

public class GameMode : MonoBehaviour
{
    public static GameMode instance;

    public enum GMode{ Intro, Normal, Xmit, Dead, End, Pause };
    public GMode mode = GMode.Normal;
    private GMode previousMode;

    public GameObject pausePanel;
    public GameObject gameOverPanel;

    private float gameOverTimer;
    public float gameOverTimerLength = 2f;
    private bool timerComplete;

    private void Awake()
    {
        // A second instance logs an error and leaves the first as instance, but its own Update
        // still runs.
        if(instance != null)
        {
            Debug.LogError("there are more than one Game Mode in the scene");
            return;
        }
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        pausePanel.SetActive(false);
        gameOverPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        switch(mode)
        {
            case GMode.Normal:
                // Normal, Xmit and Dead keep timeScale at 1; ClosePausePanel restores it for the
                // other modes.
                Time.timeScale = 1;
                break;
            case GMode.Xmit:
                Time.timeScale = 1;
                break;
            case GMode.Dead:
                Time.timeScale = 1;

                // timerComplete keeps the panel from opening again. With gameOverTimerLength 2,
                // the panel opens on the first Dead frame where the summed deltaTime reaches 2 s.
                if(!timerComplete)
                {
                    gameOverTimer += Time.deltaTime;
                    if(gameOverTimer >= gameOverTimerLength)
                    {
                        timerComplete = true;
                        OpenGameOverPanel();
                    }
                }
                break;
            case GMode.Pause:
                Time.timeScale = 0;
                break;
            default:
                break;
        }
        // The pause check runs after the switch, so a pause set on this frame only gets timeScale
        // 0 on the next frame.
        CheckForPauseInput();
    }

    private void OpenGameOverPanel()
    {
        gameOverPanel.SetActive(true);
    }

    private void CheckForPauseInput()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (mode != GMode.Pause)
            {
                OpenPausePanel();
            }
            else
            {
                ClosePausePanel();
            }
        }
    }

    public void OpenPausePanel()
    {
        // Stores the active mode so ClosePausePanel can return to it; for example, pausing during
        // Xmit resumes as Xmit.
        previousMode = mode;
        mode = GMode.Pause;
        pausePanel.SetActive(true);
    }
    public void ClosePausePanel()
    {
        mode = previousMode;
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }
}
