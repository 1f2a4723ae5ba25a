using UnityEngine;

public class Client_Program : MonoBehaviour
{
    public string ProgramFolderName;
    public OS_Folder programRoot;
    public OS_FileSystem fileSystem;

    public virtual void Start()
    {
        // Needs a 'programs' folder in the file system's current folder. Each program gets its own
        // subfolder there.
        var _programFolder = fileSystem.CurrentFolder.GetFolder("programs");
        programRoot = _programFolder.AddFolder(new OS_Folder(ProgramFolderName));
        // Populate links every other folder to its file system; the browser and prompt need it here too.
        programRoot.m_FileSystemRef = fileSystem;
    }
}
