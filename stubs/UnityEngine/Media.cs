// Stand-in for the Unity engine, not Unity's code: audio (each play prints a line), the mixer,
// the screen's display modes, quality, UI components, Debug and the attributes src/ uses.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>
        /// Stays true after any play until Stop, since this stub has no clip length; in Unity it
        /// turns false when the clip finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Sound(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Sound(oneShot);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        void Sound(AudioClip played)
        {
            Console.WriteLine("sound: " + (played == null ? "none" : played.name));
            isPlaying = true;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        // The device's display modes, as this stand-in's fixed list.
        public static Resolution[] resolutions { get; } =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };

        public static Resolution currentResolution { get; private set; } = resolutions[2];

        public static int width => currentResolution.width;

        public static int height => currentResolution.height;

        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level = 2;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Accepts any name and returns true in this stub; Unity's mixer returns false for a
        /// parameter that is not exposed.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;

        public Color color = new Color(1, 1, 1, 1);

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Component
    {
    }

    public class Dropdown : Component
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public List<OptionData> options = new List<OptionData>();

        public int value;

        public void ClearOptions()
        {
            options.Clear();
            value = 0;
        }

        public void AddOptions(List<string> texts)
        {
            texts.ForEach(t => options.Add(new OptionData(t)));
        }

        public void RefreshShownValue()
        {
        }
    }
}
