// Stand-in for Unity's sound, effects, renderer and UI (UnityEngine.Audio, UnityEngine.UI), as
// devices: what plays, stops or bursts prints one line; the UI parts keep their values for the
// host to show. UnityEngine.Video and UnityEngine.SceneManagement hold one empty placeholder each.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("sound: play " + clip.name);
        public void Stop() => Debug.Log("sound: stop " + clip?.name);
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log("effect: " + gameObject.name);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public readonly List<Action> onClick = new List<Action>();

        /// <summary>Stand-in only: a click runs the calls of an enabled button.</summary>
        public void Click()
        {
            if (enabled)
            {
                onClick.ForEach(call => call());
            }
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer { }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager { }
}
