/*
 * Fills a resolution dropdown from the screen's supported resolutions and selects the current one.
 * It exposes setters for resolution, master volume, quality and fullscreen for UI controls.
 * SetResolution indexes the resolutions array cached at start, so the dropdown order and the array
 * order must stay the same.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    public AudioMixer audioMixer;
    public Dropdown resolutionDropdown;

    private Resolution[] resolutions;
    public GameObject optionsPanel;
    // Start is called before the first frame update
    void Start()
    {
        resolutions = Screen.resolutions;

        resolutionDropdown.ClearOptions();

        int currResolutionIndex = 0;

        List<string> options = new List<string>();

        for(int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + " x " + resolutions[i].height;
            options.Add(option);

            // If several entries share the current width and height, the last one wins. If none
            // match, index 0 stays selected.
            if(resolutions[i].width == Screen.currentResolution.width)
            {
                if(resolutions[i].height == Screen.currentResolution.height)
                {
                    currResolutionIndex = i;
                }
            }
        }
        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currResolutionIndex;
        resolutionDropdown.RefreshShownValue();

        optionsPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetResolution (int resolutionIndex)
    {
        // resolutionIndex comes from the dropdown, whose options were built in array order. The
        // current fullscreen state is kept.
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    public void SetVolume(float volume)
    {
        // Passes the slider value straight to the mixer parameter named MasterVolume, so the
        // slider range must match that parameter's units.
        audioMixer.SetFloat("MasterVolume", volume);
    }

    public void SetQuality(int qualityIndex)
    {
        // qualityIndex is used as an index into the project's quality levels, so the dropdown
        // order must match them.
        QualitySettings.SetQualityLevel(qualityIndex);
    }

    public void SetFullscreen(bool isFullscreen)
    {
        Screen.fullScreen = isFullscreen;
    }

    public void OpenPanel()
    {
        optionsPanel.SetActive(true);
    }

    public void ClosePanel()
    {
        optionsPanel.SetActive(false);
    }
}
