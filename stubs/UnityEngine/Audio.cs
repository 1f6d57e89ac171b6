// Stands in for the Unity engine: audio. Nothing sounds. An AudioSource keeps what scripts set;
// a playing source advances its time each frame (real time, times pitch) and stops at the end
// of its clip unless it loops; while AudioListener.pause is set no source advances. A source with
// playOnAwake plays when it becomes enabled. The host makes clips with
// AudioClip.Create(name, lengthSamples, channels, frequency, stream).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal int samples, frequency = 44100;
        AudioClip() { }
        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_PlayOnAwake = true, m_Loop, m_Mute;
        [SerializeField] float m_Volume = 1, m_Pitch = 1;
        float position;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool isPlaying { get; private set; }
        public float time { get { return position; } set { position = value; } }
        public int timeSamples
        {
            get { return m_Clip == null ? 0 : (int)(position * m_Clip.frequency); }
            set { position = m_Clip == null ? 0 : (float)value / m_Clip.frequency; }
        }

        public void Play()
        {
            if (m_Clip == null || !enabled || !go.activeInHierarchy) return;
            if (isPlaying) position = 0;
            isPlaying = true;
        }

        public void Stop() { isPlaying = false; position = 0; }
        public void UnPause() { if (m_Clip != null && position > 0) isPlaying = true; }

        internal override void OnBecameEnabled() { if (m_PlayOnAwake) Play(); }
        internal override void OnBecameDisabled(bool objectInactive) { isPlaying = false; }

        internal override void Tick(float dt)
        {
            if (!isPlaying || AudioListener.pause) return;
            position += Time.unscaledDeltaTime * m_Pitch;
            if (position < m_Clip.length) return;
            if (m_Loop && m_Clip.length > 0) position %= m_Clip.length;
            else Stop();
        }
    }
}
