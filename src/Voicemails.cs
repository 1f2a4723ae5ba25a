/*
 * Owns the voicemail list. GenerateLinkedData creates one coloured block per voicemail. Selecting
 * a block feeds that voicemail to the play controls and starts playback, which always stops the
 * current playback first. SpeechAnalyser handles the text and waveform, and SpeechPlayController
 * handles the timer and icons. The controller's finish callback calls StopVoiceMail here.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Voicemails : MonoBehaviour
{
    private int selectedVoicemail;
    [SerializeField] private SpeechAnalyser speechAnalyser;
    [SerializeField] private SpeechPlayController PlayControls;
    public List<VoicemailData> StoredVoicemails;
    [SerializeField] private VoicemailBlock VMButtonPrefab;
    [SerializeField] private Transform VM_Container;
    [SerializeField] private List<Color> ItemColors;
    /// <summary>
    /// Persists across calls, so a second GenerateLinkedData continues the colour cycle where the
    /// first one ended.
    /// </summary>
    int itemColorIndex = 0;

    public void OnEnable()
    {
    }

    public void GenerateLinkedData(List<VoicemailData> _suppliedVoicemails)
    {
        StoredVoicemails = _suppliedVoicemails;
        _suppliedVoicemails.ForEach((VoicemailData _VMObject) =>
        {
            VoicemailBlock _VMBlock = Instantiate(VMButtonPrefab, VM_Container);
            _VMBlock.SetVoicemailData(_VMObject);
            // The index comes from the container's child count, so VM_Container must start empty
            // for indices to match StoredVoicemails.
            _VMBlock.Voicemail_Index = VM_Container.childCount - 1;
            _VMBlock.VoicemailApp = this;
            // Colours cycle through ItemColors, so with three colours the blocks get 0, 1, 2, 0, 1
            // and so on. An empty ItemColors throws here.
            _VMBlock.SetBlockColor(ItemColors[itemColorIndex]);
            itemColorIndex++;

            if(itemColorIndex >= ItemColors.Count)
            {
                itemColorIndex = 0;
            }



        });     
    }

    public void SelectVoicemail(int _index)
    {
        selectedVoicemail = _index;
        // The controls receive the data before PlayVoiceMail, because their play timer reads its
        // duration.
        PlayControls.SetVoicemailData(StoredVoicemails[selectedVoicemail]);

        PlayVoiceMail();
    }

    public void PlayVoiceMail()
    {
        StopVoiceMail();
        speechAnalyser.PlayVoicemail(StoredVoicemails[selectedVoicemail]);
        PlayControls.PlayVoicemail();
    }

    public void StopVoiceMail()
    {
        speechAnalyser.StopVoicemail();
        PlayControls.StopVoicemail();
    }
}
