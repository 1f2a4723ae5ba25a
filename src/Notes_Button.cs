/*
 * One row in the notes list. It shows the note title and, when selected, sends NotesIndex to
 * NotesParent.SelectNote.
 */
using UnityEngine;
using TMPro;

public class Notes_Button : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI NotesTitle;
    [SerializeField] private TextMeshProUGUI NotesDate;

    public Notes NotesParent;
    public int NotesIndex;

    public void SetNoteData(NotesData _data)
    {
        NotesTitle.SetText(_data.NotesTitle);
    }

    public void SelectNote()
    {
        NotesParent.SelectNote(NotesIndex);
    }
}
