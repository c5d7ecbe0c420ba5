/*
 * Plays the intro dialog at start. While the mode is Intro, pressing V hides the story text, stops
 * the dialog, starts the main music and switches the mode to Normal.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
    private GameMode gameMode;
    public GameObject storyText;
    public AudioSource mainMusic;
    // Start is called before the first frame update
    void Start()
    {
        gameMode = GameMode.instance;
        GameSFXController.instance.PlayIntroDialog();
    }

    // Update is called once per frame
    void Update()
    {
        if(gameMode.mode == GameMode.GMode.Intro)
        {
            // After the switch to Normal the outer check fails, so holding V acts only once.
            if(Input.GetKey(KeyCode.V))
            {
                storyText.SetActive(false);
                GameSFXController.instance.StopIntroDialog();
                mainMusic.Play();
                IntroEnded();
            }
        }
    }
    private void IntroEnded()
    {
        gameMode.mode = GameMode.GMode.Normal;
    }
}
