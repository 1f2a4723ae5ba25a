/*
 * One voicemail row. It shows the caller, the date and the rounded length, tints its Image, and
 * forwards its Voicemail_Index to the owning Voicemails on selection.
 */
using UnityEngine;
using TMPro;

public class VoicemailBlock : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI CallerID;
    [SerializeField] private TextMeshProUGUI DateID;
    [SerializeField] private TextMeshProUGUI VoicemailLength;
    public Voicemails VoicemailApp;
    public int Voicemail_Index;

    public void SetVoicemailData(VoicemailData _data)
    {
        CallerID.SetText(_data.CallerID);
        DateID.SetText(_data.DateID);

        // Rounded to whole seconds, shown as minutes and two-digit seconds: 7.6 gives "0:08"; 75
        // gives "1:15".
        int _time = Mathf.RoundToInt(_data.VoicemailLength);
        VoicemailLength.SetText(string.Format("{0}:{1:D2}", _time / 60, _time % 60));
    }

    public void SelectVoicemail()
    {
        VoicemailApp.SelectVoicemail(Voicemail_Index);
    }

    /// <summary>
    /// Requires an Image component on the same object.
    /// </summary>
    public void SetBlockColor(Color newColor)
    {
        GetComponent<UnityEngine.UI.Image>().color = newColor;
    }
}
