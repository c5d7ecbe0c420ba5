/*
 * Plays hover and click sounds for a UI button through one shared audio source, found by object
 * name at start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonSFX : MonoBehaviour
{
    public AudioClip hoverSFX;
    public AudioClip clickSFX;

    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GameObject.Find("ButtonSFXSource").GetComponent<AudioSource>();
    }

    public void PlayHoverSFX()
    {
        // Stopping first keeps a new sound from layering over the previous one on the shared
        // source.
        audioSource.Stop();
        audioSource.PlayOneShot(hoverSFX);
    }
    public void PlayClickSFX()
    {
        audioSource.Stop();
        audioSource.PlayOneShot(clickSFX);
    }

}
