/*
 * Models one machine's folder tree and a current-folder cursor that the listing, file and
 * navigation methods work relative to. On Awake it makes sure a root folder exists, then adds one
 * child folder per serialized Files entry and fills it with that entry's files.
 * GenerateDefaultFileSystem can instead build base folders for Windows and rename the root after
 * the ClientPC on the same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class OS_FileSystem : MonoBehaviour {
    public ClientPC m_ClientPC;
    public OS_Type CurrentOS;
    public OS_Folder RootFolder;
    public OS_Folder CurrentFolder;
    [SerializeField]
    private List<Files> m_Filesystem;
    public FileBrowserApp m_BrowserAppRef;

    private void Awake () {
        createRoot ();
        Populate ();
    }

    /// <summary>
    /// Keeps an existing root and creates one named "Root" only when none exists. The
    /// back-reference is set either way, and the result is always true.
    /// </summary>
    private bool createRoot () {
        if (RootFolder == null)
            RootFolder = new OS_Folder("Root");
       
        RootFolder.m_FileSystemRef = this;
        return true;
    }

    public void Populate()
    {
        // Resetting the cursor first means navigation starts at the root. Each Files entry becomes
        // a direct child of the root.
        CurrentFolder = RootFolder;

        m_Filesystem.ForEach(delegate (Files _folder ){
            OS_Folder _newFolder = new OS_Folder (_folder.m_FolderName);
            RootFolder.AddFolder(_newFolder);
            _newFolder.GenerateFiles(_folder.m_ContainedFiles);
            _newFolder.m_FileSystemRef = this;
        });
    }

    private void GenerateFolderContents(){ 


    }

    public void GenerateDefaultFileSystem () {
        createRoot ();

        // Only Windows gets base folders. The root is then renamed after the ClientPC on this
        // same GameObject, which must be present.
        switch (CurrentOS) {
            case OS_Type.Windows:
                RootFolder.CreateBaseFolder (CurrentOS);
                RootFolder.FolderName = GetComponent<ClientPC>().ObjectName;
                RootFolder.ListStructure(0);
                break;
            default:
                break;
        }

        CurrentFolder = RootFolder;
    }

    public void GenerateDefaultDocuments(){
        
    }

    public void PopulateSpecificDocuments(){
        
    }

    public List<string> ListFolderContents () {
        return CurrentFolder.GetContainedFolders ();
    }

    public List<OS_Folder> GetContainedFolders () {
        return CurrentFolder.FolderList;
    }

    public List<string> ListFileContents () {
        return CurrentFolder.GetContainedFiles();
    }

    public OS_Folder MoveIntoFolder (string folderName) {
        // A name not in the current folder leaves the current folder as it is.
        if (CurrentFolder.ContainsFolder (folderName)) {
            CurrentFolder = CurrentFolder.GetFolder (folderName);
        }

        return CurrentFolder;
    }

    public OS_File GetFile (string fileName) {
        return CurrentFolder.GetFile (fileName);
    }

    public bool DeleteFile (string fileName) {
        bool returnedResult = false;

        returnedResult = CurrentFolder.DeleteFile (fileName);

        return returnedResult;
    }

    public string GetFileContents (string fileName) {
        OS_File file = GetFile (fileName);

        // Mail messages build their text through GetMailContents rather than returning the stored
        // FileContents.
        if (file is Client_MailMessage) {
            return ((Client_MailMessage)file).GetMailContents();
        }

        return file.FileContents;
    }

    public OS_Folder MoveIntoParentFolder () {
        // At the root, ParentFolder is null, so the cursor stays put and the root is returned.
        if (CurrentFolder.ParentFolder != null) {
            CurrentFolder = CurrentFolder.ParentFolder;
        }

        return CurrentFolder;
    }

    public string GetFolderPath () {
        return CurrentFolder.GetFolderPath (string.Empty);
    }

    public OS_Folder GetSelectedFolder (string _folderName) {
        // Unlike MoveIntoFolder, this looks up a child folder without moving the cursor.
        return CurrentFolder.GetFolder (_folderName);
    }


}
