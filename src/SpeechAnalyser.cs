/*
 * While a voicemail plays, shows the waveform view and scrolls the voicemail's text. Stopping
 * halts the scroll and hides the waveform, which Awake also hides at startup.
 */
using UnityEngine;
using TMPro;

public class SpeechAnalyser : MonoBehaviour
{

    [SerializeField] private TextMeshProUGUI DisplayText;
    [SerializeField] private VoicemailTextScroll voicemailText;

    [SerializeField] private GameObject m_WaveformView;

    private void Awake()
    {
        m_WaveformView.SetActive(false);
    }

    public void PlayVoicemail(VoicemailData _data)
    {
        voicemailText.SetData(_data);
        voicemailText.BeginScrolling();

        m_WaveformView.SetActive(true);
    }

    public void StopVoicemail()
    {
        voicemailText.StopScrolling();

        m_WaveformView.SetActive(false);
    }

}
