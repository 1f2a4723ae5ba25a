/*
 * Fills a phone's notes, voicemail and mail apps from a Phone object, starts the phreak app's
 * delayed sequence, and shows the phone's name. PopulatePhoneData must run before Start, because
 * Start reads phoneRef. DisconnectPhone hands that same phone to the scene's Console.
 */
using UnityEngine;
using TMPro;

public class PhoneLinker : MonoBehaviour
{
    [SerializeField] private PhoneOS PhoneOS;
    [SerializeField] private TextMeshProUGUI PhoneTitle;

    [SerializeField] private Voicemails VoicemailApp;
    [SerializeField] private Notes NotesApp;
    [SerializeField] private Mail MailApp;

    [SerializeField] private App_Phreak PhreakApp;
    
    private Phone phoneRef;
    public void PopulatePhoneData(Phone phone)
    {
        NotesApp.GenerateNotesData(phone.StoredNotes);
        VoicemailApp.GenerateLinkedData(phone.StoredVoicemails);
        MailApp.GenerateMailData(phone.StoredEmails);

        PhreakApp.InitiatePhreaker();

        phoneRef = phone;
    }

    private void Start()
    {
        PhoneTitle.text = phoneRef.ObjectName;
    }

    public void DisconnectPhone()
    {
        FindObjectOfType<Console>().DisconnectFromPhone(phoneRef);
    }
}
