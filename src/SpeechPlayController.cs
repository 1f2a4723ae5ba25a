/*
 * Drives the playback controls. It stores a voicemail's length, runs the play indicator for that
 * many seconds, and swaps the play and stop icons. When the time runs out, it asks the parent
 * Voicemails to stop.
 */
using UnityEngine;
using TMPro;

public class SpeechPlayController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI VoicemailLength;
    [SerializeField] private PlayIndicator playIndicator;
    [SerializeField] private GameObject PlaySymbol;
    [SerializeField] private GameObject StopSymbol;
    
    private float VoicemailDuration;

    public void SetVoicemailData(VoicemailData _data)
    {
        VoicemailDuration = _data.VoicemailLength;
        // The raw float seconds follow "0:", so a length of 7.5 shows as 0:7.5 and 75 shows as
        // 0:75.
        VoicemailLength.SetText("0:" + VoicemailDuration);
        VoicemailLength.gameObject.SetActive(true);

    }

    public void PlayVoicemail()
    {
        // Cancels a finish call still pending on this object from an earlier play, so only the
        // latest play's timer fires.
        LeanTween.cancel(this.gameObject);
        playIndicator.Play(VoicemailDuration);
        TogglePlayIcon(false);
        LeanTween.delayedCall(this.gameObject, VoicemailDuration, VoicemailFinished);
    }

    public void StopVoicemail()
    {
        playIndicator.Stop();
        TogglePlayIcon(true);
    }

    private void TogglePlayIcon(bool showPlayingIcon)
    {
        PlaySymbol.SetActive(showPlayingIcon);
        StopSymbol.SetActive(!showPlayingIcon);
    }

    private void VoicemailFinished()
    {
        // Routing through Voicemails stops both the text scroll and these controls.
        GetComponentInParent<Voicemails>().StopVoiceMail();
    }
}
