/*
 * A clickable entry in the file browser listing, tagged as a file or a folder and holding the
 * matching OS_File or OS_Folder. When selected, it forwards that reference to the FileBrowserApp
 * above it in the hierarchy.
 */
using UnityEngine;
using TMPro;

public class BrowserElement : MonoBehaviour
{
    public BrowserElementType ElementType;

    [SerializeField]
    private string ElementName = null;

    [SerializeField]
    private TextMeshProUGUI DisplayName = null;

    public OS_Folder m_FolderReference;
    public OS_File m_FileReference;

    public virtual void ElementSelected()
    {
        switch(ElementType)
        {
            case BrowserElementType.Element_File:
                Debug.Log("File Selected");
                // The FileBrowserApp is looked up on each click, so the element must sit beneath
                // one. Only the reference that matches ElementType is sent.
                GetComponentInParent<FileBrowserApp>().FileSelected(m_FileReference);
                break;

            case BrowserElementType.Element_Folder:
                Debug.Log("Folder Selected"); 
                GetComponentInParent<FileBrowserApp>().FolderSelected(m_FolderReference);
                break;
        }
    }

    public virtual void AssignElementType(BrowserElementType _elementType)
    {
        ElementType = _elementType;
    }

    public virtual void AssignElementName(string _displayName)
    {
        ElementName = _displayName;
        DisplayName.SetText(ElementName);
    }
}
