using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Shows one client file system: a folder tree, the current folder's contents and a details pane,
/// all kept in step with the console.
/// </summary>
public class FileBrowserApp : MonoBehaviour
{
    //record current loaded in console
    private Console m_ConsoleRef;

    //file system reference - PC
    public OS_FileSystem storedFileSystem;

    public BrowserElement FolderPrefab;
    public BrowserElement FilePrefab;

    public Transform TreeParent;
    public Transform ContentsParent;

    //store all folders;
    private List<BrowserElement> m_Folders = null;

    [SerializeField]
    private TextMeshProUGUI m_PC_Name = null;
    [SerializeField]
    private TextMeshProUGUI m_FolderPath = null;
    [SerializeField]
    private CanvasGroup m_DetailsPane = null;

    [SerializeField]
    private EmailPopulator m_EmailDisplay = null;
    [SerializeField]
    private TextMeshProUGUI m_FileDetails = null;

    //populate the file browser with the system structure
    public void PopulateSystem() 
    {
        //store the console;
        m_ConsoleRef = FindObjectOfType<Console>();

        //init lists
        m_Folders = new List<BrowserElement>();

        // PopulateRoot goes through FolderSelected with propagation on, so m_ConsoleRef has to be
        // found before this point.
        PopulateRoot();
        // This runs after PopulateRoot sets CurrentFolder back to the root, so the tree always
        // holds the PC's top folders.
        PopulateFolders(TreeParent);
        SetPCName();

        ResetDetails();

        // Hands the file system a back-reference to this app, so it can call back into the
        // browser.
        storedFileSystem.m_BrowserAppRef = this;
    }

    public void SetPCName()
    {
        m_PC_Name.SetText(storedFileSystem.m_ClientPC.ObjectName);
    }

    public void PopulateRoot()
    {   
        //set current folder as the root folder
        storedFileSystem.CurrentFolder = storedFileSystem.RootFolder;
        // Setting CurrentFolder here is repeated inside FolderSelected; the call is what fills the
        // listing.
        FolderSelected(storedFileSystem.RootFolder);
    }

    public void PopulateContentsList()
    {   
        //clear the contents out
        ClearListing();
        //populate with all folders and files in the current folder
        PopulateFolders(ContentsParent);
        // Files go only into the contents list; the tree holds folders alone.
        PopulateFiles();
    }

    //for populating the folders tree
    private void PopulateFolders(Transform _parentList)
    {
        //get folder list from current

        OS_Folder _currentFolder = storedFileSystem.CurrentFolder;
        // Only the direct children of the current folder are listed; subfolders are not walked.
        List<OS_Folder> folderList = _currentFolder.FolderList;

        folderList.ForEach(_folder =>
        {
            BrowserElement _element = Instantiate(FolderPrefab, _parentList);
            _element.AssignElementType(BrowserElementType.Element_Folder);
            _element.AssignElementName(_folder.FolderName);
            _element.m_FolderReference = _folder;

            // Only folders are kept in m_Folders, and nothing in this class ever clears the list.
            m_Folders.Add(_element);
        });  
    }

    private void PopulateFiles()
    {
        OS_Folder _currentFolder = storedFileSystem.CurrentFolder;
        List<OS_File> fileList = _currentFolder.FileList;

        fileList.ForEach(_file =>
        {
            BrowserElement _element = Instantiate(FilePrefab, ContentsParent);
            _element.AssignElementType(BrowserElementType.Element_File);
            _element.AssignElementName(_file.FileName);
            _element.m_FileReference = _file;
        });
    }

    private void ClearListing()
    {
        //cache child count
        int _childCount = ContentsParent.childCount;
        for(int i = 0; i < _childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so the children and the count stay
            // valid while this loop runs.
            Destroy(ContentsParent.GetChild(i).gameObject);
        }
    }

    //UI calls to navigate through the folder structure
    public void FolderSelected(OS_Folder _folder)
    {
        FolderSelected(_folder, true);
    }

    /// <summary>
    /// propagate false lets the console drive navigation without being told about its own change,
    /// which would echo back to it.
    /// </summary>
    public void FolderSelected(OS_Folder _folder, bool propagate)
    {
        //clear the listing
        ClearListing();

        //update the folder they have selected
        storedFileSystem.CurrentFolder = _folder;

        //call to populate the items in the folder:
        PopulateContentsList();

        //update storedFileSystem path
        string _pathString = "HOME";
        // An empty path label is never shown: the root shows "HOME".
        if(storedFileSystem.CurrentFolder != storedFileSystem.RootFolder) 
        {
            // Only the current folder's name is shown, not the full path; for example "> Docs".
            _pathString = "> " + _folder.FolderName;
        }
        m_FolderPath.SetText(_pathString);

        //reset file display;
        ToggleDetailsPane(false);

        if(propagate) 
        {
            // Goes to the console only when the change started in this UI.
            m_ConsoleRef.UpdateFolderInputEntry(_folder, false);
        }
    }

    public void FileSelected(OS_File _file)
    {
        FileSelected(_file, true);
    }

    public void FileSelected(OS_File _file, bool _propagate)
    {
        //clear the details pane
        ToggleDetailsPane(true);
        ResetDetails();

        //show the document in the console
        string _consoleText = string.Empty;
        // Files whose FileType is "message" are cast to Client_MailMessage; any other type is
        // shown as plain text.
        if(_file.FileType == "message")
        {
            ToggleEmailView(true);
            m_EmailDisplay.Populate((Client_MailMessage) _file);

            // For mail the console gets the formatted mail contents, not the raw FileContents.
            _consoleText = ((Client_MailMessage)_file).GetMailContents();
        }
        else
        {
            //simple toggle of the GameObject;
            m_FileDetails.gameObject.SetActive(true);

            string _contents = _file.FileContents;
            _contents = _contents.Replace("/n", "\n");

            m_FileDetails.SetText(_contents);

            // The console gets the raw text, with "/n" left in place.
            _consoleText = _file.FileContents;
        }

        //update storedFileSystem path
        string _pathString = "> ";
        if(storedFileSystem.CurrentFolder != storedFileSystem.RootFolder) 
        {
            _pathString += storedFileSystem.CurrentFolder.FolderName;
        }
        // For example a file "a.txt" in folder "Docs" gives "> Docs > a.txt"; at the root it gives
        // ">  > a.txt".
        _pathString = string.Format("{0} > {1}", _pathString, _file.FileName);
               
        m_FolderPath.SetText(_pathString);

        if(_propagate)
        {
            m_ConsoleRef.DisplayFileContents(_consoleText);
        }
    }

    //resets contents for each new file
    private void ResetDetails()
    {
        ToggleEmailView(false);
        m_FileDetails.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the pane without deactivating it: alpha 0 and no raycasts, so it neither shows nor
    /// catches clicks.
    /// </summary>
    private void ToggleDetailsPane(bool display)
    {
        m_DetailsPane.alpha = display ? 1 : 0;
        m_DetailsPane.interactable = display;
        m_DetailsPane.blocksRaycasts = display;
    }

    private void ToggleEmailView(bool display)
    {
        m_EmailDisplay.gameObject.SetActive(display);
    }

    public void CloseApp()
    {
        m_ConsoleRef.LeavePC();
    }
}
