/*
 * Models an in-memory file tree. OS_Folder holds subfolders, files and a ParentFolder back-link
 * set by AddFolder, which GetFolderPath climbs to rebuild a slash-separated path. Folders are
 * filled either by CreateBaseFolder, which lays down a fixed Windows-style layout, or by
 * GenerateFiles, which parses XML text assets into OS_File or Client_MailMessage entries. Name
 * lookups compare upper-cased strings, so "Config" matches "CONFIG". Lookups that find nothing
 * return new empty objects rather than null.
 */
using NaughtyAttributes;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Inspector grouping of a folder name, a text asset for the folder and text assets for its files.
/// </summary>
[Serializable]
public class Files
{
    public string m_FolderName;
    public TextAsset m_Folder;
    public List<TextAsset> m_ContainedFiles;
}

public class OS_Folder
{
    public List<OS_Folder> FolderList;
    public List<OS_File> FileList;

    public OS_Folder ParentFolder;
    public string FolderName;

    public OS_FileSystem m_FileSystemRef;

    /// <summary>
    /// Both lists are created here, so a new folder can be searched at once without null checks.
    /// </summary>
    public OS_Folder(string _folderName)
    {
        FolderName = _folderName;
        FolderList = new List<OS_Folder>();
        FileList = new List<OS_File>();
    }

    /// <summary>
    /// Only OS_Type.Windows has a layout; any other value leaves the folder unchanged.
    /// </summary>
    public void CreateBaseFolder(OS_Type _type)
    {
        switch (_type)
        {
            case OS_Type.Windows:
                GenerateWindowsRoot();
                break;
        }
    }

    void GenerateWindowsRoot()
    {
        // FolderList is reset first, so any earlier subfolders are dropped before the three
        // defaults are added.
        FolderList = new List<OS_Folder>();

        AddFolder(new OS_Folder("documents"));
        OS_Folder _programs = AddFolder(new OS_Folder("programs"));

        OS_Folder _system = AddFolder(new OS_Folder("system"));
        // The system folder gets two files: "config" of type "sys" and "sys64" of type "dll".
        _system = InsertSystemFiles(_system);
    }

    OS_Folder InsertSystemFiles(OS_Folder _system)
    {
        _system.AddFile(new OS_File("config", "sys"));
        _system.AddFile(new OS_File("sys64", "dll"));

        return _system;
    }

    public void GenerateFiles(List<TextAsset> _files)
    {
        XmlDocument xmlDoc;
        string _text = string.Empty;

        _files.ForEach(_file =>
        {
            xmlDoc = new XmlDocument();
            // With XmlResolver null, LoadXml does not fetch external DTDs or entities that the
            // asset references.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_file.text);

            // "//File" selects File elements at any depth. An asset with none is treated as a mail
            // message instead.
            var list = xmlDoc.SelectNodes("//File");
            if (list.Count > 0)
            {

                foreach (XmlNode node in list)
                {
                    // Only the name varies per File node, taken from its first child. Filetype and
                    // details come from the first such elements in the whole document, so every
                    // File in one asset shares them, and each asset needs both tags.
                    var _fileName = node.FirstChild.InnerText;
                    var _fileType = xmlDoc.DocumentElement.GetElementsByTagName("filetype")[0].InnerText;
                    var _newFile = new OS_File(_fileName, _fileType);
                    var _data = xmlDoc.DocumentElement.GetElementsByTagName("details")[0].InnerText;

                    // A "data" file is filled by PopulateBinaryData(120) and ignores details. Any
                    // other type stores the details text as FileContents.
                    if (_fileType == "data")
                    {
                        _newFile.PopulateBinaryData(120);
                    }
                    else
                    {
                        _newFile.FileContents = _data;
                    }

                    // AddFile does not check names, so a name repeated in the XML produces
                    // duplicate entries.
                    AddFile(_newFile);
                }

            }
            else
            {
                // With no leading slash this path is evaluated from the document node, so it
                // matches only a root element named Message. That gives at most one message per
                // asset.
                var messages = xmlDoc.SelectNodes("Message");
                foreach (XmlNode node in messages)
                {
                    Client_MailMessage _mailMessage = new Client_MailMessage();
                    _mailMessage.FileName = node.FirstChild.InnerText;
                    _mailMessage.FileType = "message";

                    // As with files, each field comes from the first element with its tag in the
                    // document. Subject, sender, receiver, content and attachment must all be
                    // present.
                    _mailMessage.m_Subject = xmlDoc.DocumentElement.GetElementsByTagName("subject")[0].InnerText;
                    _mailMessage.m_Sender = xmlDoc.DocumentElement.GetElementsByTagName("sender")[0].InnerText;
                    _mailMessage.m_Receiver = xmlDoc.DocumentElement.GetElementsByTagName("receiver")[0].InnerText;
                    _mailMessage.FileContents = xmlDoc.DocumentElement.GetElementsByTagName("content")[0].InnerText;


                    _mailMessage.m_Attachment = xmlDoc.DocumentElement.GetElementsByTagName("attachment")[0].InnerText;


                    AddFile(_mailMessage);
                }
            }

        });
    }

    public List<string> GetContainedFolders()
    {
        List<string> _folders = new List<string>();
        FolderList.ForEach(_folder =>
        {
            _folders.Add(_folder.FolderName);
        });

        return _folders;
    }

    public OS_File AddFile(OS_File _file)
    {
        if (FileList == null)
            FileList = new List<OS_File>();

        FileList.Add(_file);
        return _file;
    }

    public OS_Folder AddFolder(OS_Folder _folder)
    {
        if (FolderList == null)
            FolderList = new List<OS_Folder>();

        // A duplicate name, compared ignoring case, returns the folder already held; the passed
        // folder is neither added nor reparented. Callers should use the returned reference.
        if (ContainsFolder(_folder.FolderName))
            return GetFolder(_folder.FolderName);

        // This back-link is what GetFolderPath climbs.
        _folder.ParentFolder = this;
        FolderList.Add(_folder);
        return _folder;
    }

    public List<string> GetContainedFiles()
    {
        List<string> _files = new List<string>();
        FileList.ForEach(_file =>
        {
            _files.Add(_file.FileName);
        });

        return _files;
    }

    /// <summary>
    /// Walks the tree depth-first, recursing into each subfolder with depth raised by one. Depth
    /// sets how many dashes prefix the name.
    /// </summary>
    public void ListStructure(int depth)
    {
        string tabs = string.Empty;
        for (int i = 0; i < depth; i++)
        {
            tabs += "-";
        }

        string nameTab = tabs + FolderName;

        FolderList.ForEach(_folder =>
        {
            _folder.ListStructure(depth + 1);
        });
    }

    #region File Operations

    public bool ContainsFolder(string folderName)
    {
        bool contains = false;
        FolderList.ForEach(_folder =>
        {
            // Every folder is checked even after a match; the result is true if any name equals
            // folderName ignoring case.
            if (_folder.FolderName.ToUpper() == folderName.ToUpper())
            {
                contains = true;
            }
        });
        return contains;
    }
    public bool ContainsFile(string filename)
    {
        bool contains = false;
        FileList.ForEach(_file =>
        {
            if (_file.FileName.ToUpper() == filename.ToUpper())
                contains = true;
        });

        return contains;
    }

    public bool ContainsFile(OS_File _requestedFile)
    {
        bool contains = false;
        FileList.ForEach(_file =>
        {
            if (_file.FileName.ToUpper() == _requestedFile.FileName.ToUpper())
                contains = true;
        });

        return contains;
    }

    public OS_File GetFile(string filename)
    {
        // Starting from a blank OS_File means a miss returns an empty object instead of null. If
        // several names match, the last one is returned.
        OS_File _file = new OS_File();
        FileList.ForEach(_checkFile =>
        {
            if (_checkFile.FileName.ToUpper() == filename.ToUpper())
            {
                _file = _checkFile;
            }
        });

        return _file;
    }

    /// <summary>
    /// Returns folder from query
    /// </summary>
    public OS_Folder GetFolder(string folderName)
    {
        // A miss returns a new folder with an empty name and no parent, not null. ContainsFolder
        // can be checked first.
        OS_Folder _foundFolder = new OS_Folder(string.Empty);
        FolderList.ForEach(_folder =>
        {
            if (_folder.FolderName.ToUpper() == folderName.ToUpper())
            {
                _foundFolder = _folder;
            }
        });

        return _foundFolder;
    }

    /// <summary>
    /// Deletes & returns true/false whether successful
    /// </summary>
    public bool DeleteFile(string filename)
    {
        bool _deleted = false;

        // The ContainsFile guard matters because GetFileIndex returns 0 when nothing matches,
        // which would otherwise remove the first file.
        if (ContainsFile(filename))
        {
            var _index = GetFileIndex(filename);
            FileList.RemoveAt(_index);
            _deleted = true;
        }

        return _deleted;
    }

    int GetFileIndex(string filename)
    {
        int index = 0;
        // The whole list is scanned, so with duplicate names the last match's index is returned,
        // and that is the entry DeleteFile removes.
        for (int i = 0; i < FileList.Count; i++)
        {
            var _file = FileList[i];
            if (_file.FileName.ToUpper() == filename.ToUpper())
            {
                index = i;
            }
        }

        return index;
    }

    #endregion File Operations

    /// <summary>
    /// Recurses up to the root, with each ancestor prepending its name. Example: root "root" has
    /// child "documents", and documents.GetFolderPath("a") calls root.GetFolderPath("documents").
    /// That call gives "root/documents", and appending "/a" yields "root/documents/a".
    /// </summary>
    public string GetFolderPath(string _folderPath)
    {
        string _currentPath = string.Empty;

        if (ParentFolder != null)
        {
            _currentPath += ParentFolder.GetFolderPath(FolderName);
        }
        else
        {
            _currentPath = FolderName;
        }

        _currentPath += "/" + _folderPath;
        return _currentPath;
    }
}
