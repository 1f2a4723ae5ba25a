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

        // Rounded and padded to two digits: 7.6 gives "0:08"; 75 gives "0:75", with no carry into
        // minutes.
        string _time = Mathf.RoundToInt(_data.VoicemailLength).ToString("D2");
        VoicemailLength.SetText(string.Format("0:{0}", _time));
    }

    public void SelectVoicemail()
    {
        VoicemailApp.SelectVoicemail(Voicemail_Index);
    }

    public void SetBlockColor(Color newColor)
    {
        GetComponent<UnityEngine.UI.Image>().color = newColor;
    }
}
