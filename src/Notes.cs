/*
 * Builds the notes list. GenerateNotesData creates one Notes_Button per entry with its index.
 * SelectNote shows that note's body and slides to the detail view.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Notes : MonoBehaviour
{
    public List<NotesData> StoredNotes;
    private NotesData storedNote;

    [SerializeField] private Transform NotesHolder;
    [SerializeField] private Notes_Button NotesPrefab;
    [SerializeField] private Details_DisplayController NotesDisplayController;

    [SerializeField] private TextMeshProUGUI NoteDisplay;

    private void OnEnable()
    {
    }

    public void GenerateNotesData(List<NotesData> _Notes)
    {   

        StoredNotes = _Notes;

        _Notes.ForEach((NotesData _data) =>
        {
            Notes_Button _Obj = Instantiate(NotesPrefab, NotesHolder);
            _Obj.NotesParent = this;
            // The index comes from the holder's child count, so NotesHolder must start empty for
            // it to match StoredNotes.
            _Obj.NotesIndex = NotesHolder.childCount - 1;
            
            _Obj.SetNoteData(_data);
        });
    }

    public void SelectNote(int NoteID)
    {   
        storedNote = StoredNotes[NoteID];
        NoteDisplay.SetText(storedNote.NotesBody);
        // Rebuilds the text mesh now, so the layout reflects the new body within the same frame.
        NoteDisplay.ForceMeshUpdate();

        NotesDisplayController.TransitionToNote();
    }
}
