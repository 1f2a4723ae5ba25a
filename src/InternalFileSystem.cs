/*
 * Holds one in-memory folder named "Documents", created in Awake. It offers name lookups, and a
 * copy that adds a file only when no file of the same name, compared ignoring case, is already
 * there.
 */
using NaughtyAttributes;
using UnityEngine;

public class InternalFileSystem : MonoBehaviour
{
    OS_Folder RootFolder;

    private void Awake()
    {
        RootFolder = new OS_Folder("Documents");
    }

    #region Saving / Deleting Files

    public bool CopyFile(OS_File _file)
    {
        bool _success = false;
        if (!RootFolder.ContainsFile(_file))
        {
            RootFolder.AddFile(_file);
            _success = true;
        }

        return _success;
    }

    #endregion Saving / Deleting Files

    public bool ContainsFile(string _filename)
    {
        return RootFolder.ContainsFile(_filename);
    }

    public bool ContainsFile(OS_File _file)
    {
        return RootFolder.ContainsFile(_file);
    }
}
