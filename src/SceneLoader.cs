using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//This class deals with transitioning to new scenes 
public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// Once set, the loading image keeps pulsing until the scene changes; nothing clears it.
    /// </summary>
    private bool loadBigScene;

    public GameObject loadingTextBox;

    public Image loadingImage;

    public GameObject imageGameObject;

    public Image imgToFade;

    public AnimationCurve animCurve;

    // Start is called before the first frame update
    void Start()
    {
        // Restores normal time in case the previous scene left it paused before FadeIn sets it to
        // 0.
        Time.timeScale = 1f;
        StartCoroutine(FadeIn());

        //set background image active so no flashing before screen turns up.
        imageGameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if(loadBigScene == true)
        {
            // PingPong between 0 and 1 pulses the loading image alpha with a one-second rise and
            // one-second fall.
            loadingImage.color = new Color(loadingImage.color.r, loadingImage.color.g, loadingImage.color.b, Mathf.PingPong(Time.time, 1));
        }

    }

    public void ChangeScene(string scene)
    {
        loadBigScene = true;
        StartCoroutine(LoadNewScene(scene));
    }

    IEnumerator LoadNewScene(string scene)
    {
        float timer = 0f;

        // Uses scaled time, so this fade stalls if timeScale is 0; the other fades use unscaled
        // time.
        while (timer < 1f)
        {
            timer += Time.deltaTime;
            float alpha = animCurve.Evaluate(timer);
            imgToFade.color = new Color(0f, 0f, 0f, alpha);
            yield return 0;
        }

        loadingTextBox.SetActive(true);

        // Fixed three-second hold with the loading text shown before the asynchronous load starts.
        yield return new WaitForSeconds(3f);

        AsyncOperation async = SceneManager.LoadSceneAsync(scene);
        while (!async.isDone)
        {
            yield return null;
        }

    }

       IEnumerator FadeIn()
    {
        Debug.Log("Start fade in, pause time scale");

        //turn time scale to 0 so game pauses while fade in animation plays.
        Time.timeScale = 0f;

        float timer = 1;

        // Counts from 1 down to 0, reversing the curve that the fade-outs play from 0 up to 1.
        while (timer > 0f)
        {
            timer -= Time.unscaledDeltaTime;  // use unscaled time because we want to call this even when the time scale is 0.
            float alpha = animCurve.Evaluate(timer);
            imgToFade.color = new Color(0f, 0f, 0f, alpha);
            yield return 0;
        }

        Debug.Log("fade in stopped. restart world time scale.");
        Time.timeScale = 1f;

    }

    public void SimpleFadeScene(string scene)
    {
        StartCoroutine(FadeOut(scene));
        Debug.Log("Simple Fade to scene: " + scene);
    }

    IEnumerator FadeOut(string scene)
    {
        float timer = 0f;

        while (timer < 1f)
        {
            timer += Time.unscaledDeltaTime;
            float alpha = animCurve.Evaluate(timer);
            imgToFade.color = new Color(0f, 0f, 0f, alpha);
            yield return 0;
        }
        // Loads synchronously after the fade-out, unlike ChangeScene, which shows loading text and
        // loads asynchronously.
        SceneManager.LoadScene(scene);

    }

    public void ReloadScene()
    {
        StartCoroutine(ReloadSceneFade());
    }

    IEnumerator ReloadSceneFade()
    {
        float timer = 0f;

        while (timer < 1f)
        {
            timer += Time.unscaledDeltaTime;
            float alpha = animCurve.Evaluate(timer);
            imgToFade.color = new Color(0f, 0f, 0f, alpha);
            yield return 0;
        }

         SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }



    public void QuitGame()
    {
        Application.Quit();
    }



}
