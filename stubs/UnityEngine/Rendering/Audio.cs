// Stand-in for UnityEngine.AudioClip and AudioSource: nothing is heard; a source plays its clip for length / |pitch| seconds of game time.
namespace UnityEngine;

public class AudioClip : Object
{
    float m_Length;

    internal AudioClip(string name, float length)
    {
        this.name = name;
        m_Length = length;
    }

    /// <summary>Seconds.</summary>
    public float length { get { return m_Length; } }
}

public class AudioSource : Behaviour
{
    [SerializeField] internal AudioClip m_Clip;
    [SerializeField] internal bool m_Loop;
    [SerializeField] internal float m_Pitch = 1f;
    bool m_Playing, m_Paused;
    float m_Time;
    int m_StartFrame = -1;

    internal AudioSource() { }

    /// <summary>Assigning another clip stops the one playing.</summary>
    public AudioClip clip
    {
        get { return m_Clip; }
        set
        {
            if (!ReferenceEquals(value, m_Clip))
                Stop();
            m_Clip = value;
        }
    }

    /// <summary>False while paused.</summary>
    public bool isPlaying { get { return m_Playing && !m_Paused; } }
    public bool loop { internal get { return m_Loop; } set { m_Loop = value; } }
    public float pitch { get { return m_Pitch; } internal set { m_Pitch = value; } }
    /// <summary>Playback position in the clip, in seconds.</summary>
    internal float time { get { return m_Time; } }

    /// <summary>Starts the clip from the beginning; nothing happens without a clip or on a disabled source.</summary>
    public void Play()
    {
        if (!isActiveAndEnabled)
        {
            Debug.LogWarning("Can not play a disabled audio source");
            return;
        }
        if (m_Clip == null)
            return;
        m_Playing = true;
        m_Paused = false;
        m_Time = 0f;
        m_StartFrame = Time.frameCount;
    }

    public void Stop()
    {
        m_Playing = m_Paused = false;
        m_Time = 0f;
    }

    /// <summary>Keeps the position for UnPause.</summary>
    public void Pause() { m_Paused = m_Playing; }

    public void UnPause()
    {
        if (!m_Paused)
            return;
        m_Paused = false;
        m_StartFrame = Time.frameCount;
    }

    /// <summary>Time runs from the frame after Play/UnPause, so the clip lasts length / |pitch| seconds of frames.</summary>
    void Update()
    {
        if (!isPlaying || Time.frameCount == m_StartFrame)
            return;
        float length = m_Clip != null ? m_Clip.length : 0f;
        m_Time += Time.deltaTime * Mathf.Abs(m_Pitch);
        if (m_Time < length)
            return;
        if (m_Loop && length > 0f)
            m_Time %= length;
        else
            Stop();
    }

    void OnDisable() { Stop(); }
}
