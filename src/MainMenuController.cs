/*
 * Hides the credits and the menu controls at start. Once a timer passes animationTimerLength it
 * reveals the controls, and it exposes open and close methods for UI buttons.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    public GameObject CreditsPanel;
    public GameObject mainMenuPanelControls;
    public float animationTimerLength = 4.0f;

    private bool animationComplete = false;
    private float timer = 0;
    // Start is called before the first frame update
    void Start()
    {
        CreditsPanel.SetActive(false);
        mainMenuPanelControls.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(!animationComplete)
        {
            // The timer keeps adding until it exceeds the length, so with the default 4 the
            // controls appear on the first frame after about 4 s.
            if(timer <= animationTimerLength)
            {
                timer += Time.deltaTime;
            }
            else
            {
                mainMenuPanelControls.SetActive(true);
                // The flag stops the timer check, so later calls to CloseMenuPanel are not undone
                // by Update.
                animationComplete = true;
            }
        }
    }

    public void OpenCreditsPanel()
    {
        CreditsPanel.SetActive(true);
    }
    public void CloseCreditsPanel()
    {
        CreditsPanel.SetActive(false);
    }
    public void OpenMenuPanel()
    {
        mainMenuPanelControls.SetActive(true);
    }
    public void CloseMenuPanel()
    {
        mainMenuPanelControls.SetActive(false);
    }
}
