// A plain stand-in for the Unity engine, written for this project: audio sources, the listener and
// clips keep their state (clip, volume, playing or not). Nothing is played.

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private bool m_Playing;

        public AudioClip clip { get; set; }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float time { get; set; }

        /// <summary>True from Play until Stop.</summary>
        public bool isPlaying { get { return m_Playing; } }

        /// <summary>The clip last given to PlayOneShot.</summary>
        public AudioClip lastOneShot { get; private set; }

        public void Play() { m_Playing = true; time = 0f; }
        public void Stop() { m_Playing = false; time = 0f; }
    }

    public class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;

        public static float volume { get { return s_Volume; } set { s_Volume = value; } }
    }
}
