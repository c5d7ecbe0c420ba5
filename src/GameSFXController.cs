/*
 * Central sound-effect player reached through a static instance. Every method plays its clip as a
 * one-shot on this object's single AudioSource. The bool that most methods take chooses whether
 * sounds already playing on that source are cut first, so a caller can either interrupt them or
 * layer over them. The intro dialog shares the same source, so any call passing true also stops
 * the dialog.
 */
using UnityEngine;

public class GameSFXController : MonoBehaviour
{
    public static GameSFXController instance;

    private AudioSource audioSource;

    [Header("Player SFX")]
    public AudioClip playerHitSFX;
    public AudioClip playerDeadSFX;

    [Header("Xmit SFX")]
    public AudioClip xmitLocationSelectionSFX;
    public AudioClip xmitCompleteSFX;
    public AudioClip xmitLocationReachedSFX;
    public AudioClip xmitCooldownSFX;
    public AudioClip xmitChargedSFX;
    public AudioClip xmitLaunchSFX;
    public AudioClip xmitDroneReachedDestination;

    [Header("Dialog")]
    public AudioClip introDialog;

    private void Awake()
    {
        // Needs an AudioSource on the same object; every Play method uses this one source. Set in
        // Awake so other objects' Start, such as Intro's, can already play through it.
        audioSource = GetComponent<AudioSource>();
        // A duplicate still caches its own AudioSource but logs an error and leaves the first
        // object as instance, so calls made through instance never reach it.
        if (instance != null)
        {
            Debug.LogError("there are more than one GameSFXController in the scene");
            return;
        }
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void PlayPlayerHitSFX(bool shouldStopOtherSFX)
    {
        // Stop halts everything on this source, so passing true clears every effect in flight, not
        // just the last one.
        if(shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(playerHitSFX);
    }

    public void PlayPlayerDeadSFX(bool shouldStopOtherSFX)
    {
        if (shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(playerDeadSFX);
    }

    public void PlayXmitLocationSelectionSFX(bool shouldStopOtherSFX)
    {
        if (shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(xmitLocationSelectionSFX);
    }

    public void PlayXmitCompleteSFX(bool shouldStopOtherSFX)
    {
        if (shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(xmitCompleteSFX);
    }

    public void PlayXmitLocationReachedSFX(bool shouldStopOtherSFX)
    {
        if (shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(xmitLocationReachedSFX);
    }

    public void PlayXmitCooldownSFx(bool shouldStopOtherSFX)
    {
        if (shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(xmitCooldownSFX);
    }

    public void PlayXmitChargedSFX(bool shouldStopOtherSFX)
    {
        if (shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(xmitChargedSFX);
    }

    public void PlayXmitLaunchSFX(bool shouldStopOtherSFX)
    {
        if (shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(xmitLaunchSFX);
    }

    public void PlayXmitDroneReachedDestination(bool shouldStopOtherSFX)
    {
        if (shouldStopOtherSFX)
        {
            audioSource.Stop();
        }
        audioSource.PlayOneShot(xmitDroneReachedDestination);
    }

    /// <summary>
    /// This has no stop option, so the dialog layers over whatever the source is already playing.
    /// Intro starts it from its Start.
    /// </summary>
    public void PlayIntroDialog()
    {
        audioSource.PlayOneShot(introDialog);
    }

    public void StopIntroDialog()
    {
        // This stops the whole shared source, so any effect playing at that moment is cut along
        // with the dialog.
        audioSource.Stop();
    }

}
