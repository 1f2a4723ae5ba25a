/*
 * Runs the file commands dir, ls, cd, cd.., cat, cp and rm against the OS_FileSystem of the
 * console's connected PC. Each command passes four gates in order before it acts: help request,
 * name supplied, PC connected, then name present in the current folder. Folder changes and
 * deletions are passed to consoleRef.UpdateFolderInputEntry. Copies and deletions are also
 * reported to a MissionObserver when one is in the scene.
 */
using UnityEngine;

/// <summary>
/// File commands on the connected PC's file system. The prompt and the file browser window follow
/// every change of folder.
/// </summary>
public class cmdFileBrowser : CommandProcess
{
    public override void processCommand(Command cmd)
    {
        // The base class handles the command first, before any help or argument checks here.
        base.processCommand(cmd);

        if (consoleRef.shouldDisplayHelp(cmd))
        {
            ShowHelp(cmd);
            return;
        }

        // Only dir, ls and cd.. work without a name.
        bool needsName = cmd.command != "dir" && cmd.command != "ls" && cmd.command != "cd..";
        // The name check comes before the connection check, so a cat with no name reports a syntax
        // error even when no PC is connected.
        if (needsName && !ParameterCheck(cmd))
        {
            addOutput("The syntax of the command is incorrect");
            addOutput("Please supply a file or folder name. Type /? to get get more help");
            return;
        }

        if (consoleRef.connectedPC == null)
        {
            addOutput("System is not currently connected to any client operating systems");
            return;
        }

        // This assumes the connected PC carries an OS_FileSystem component.
        OS_FileSystem fileSystem = consoleRef.connectedPC.GetComponent<OS_FileSystem>();
        OS_Folder currentFolder = fileSystem.CurrentFolder;
        // Only the first parameter is used as the name; any further parameters are ignored.
        string name = needsName ? cmd.parameters[0] : string.Empty;

        // GetFolder and GetFile never return null, so a missing name is caught here first.
        bool found = true;
        if (cmd.command == "cd")
        {
            // "cd .." is let through without a folder lookup, since it means the parent folder
            // rather than a child named "..".
            found = name == ".." || currentFolder.ContainsFolder(name);
        }
        else if (needsName)
        {
            // Every other command that needs a name (cat, cp, rm) is checked against the files of
            // the current folder.
            found = currentFolder.ContainsFile(name);
        }

        if (!found)
        {
            addOutput(name + " couldn't be found. Please check your spelling and try again");
            return;
        }

        switch (cmd.command)
        {
            case "dir":
            case "ls":
                // Folders are listed before files. "[DIR]  " is seven characters, so the seven
                // spaces before each file name keep the names in one column.
                fileSystem.ListFolderContents().ForEach(_folder => addOutput("[DIR]  " + _folder));
                fileSystem.ListFileContents().ForEach(_file => addOutput("       " + _file));
                break;
            case "cd":
                if (name == "..")
                {
                    // "cd .." and "cd.." share the one parent-folder path.
                    goto case "cd..";
                }
                // The folder that MoveIntoFolder returns is handed to the console, so the prompt
                // follows the move.
                consoleRef.UpdateFolderInputEntry(fileSystem.MoveIntoFolder(name));
                break;
            case "cd..":
                consoleRef.UpdateFolderInputEntry(fileSystem.MoveIntoParentFolder());
                break;
            case "cat":
                // The file is also selected in the file browser window before its contents are
                // printed.
                fileSystem.m_BrowserAppRef.FileSelected(fileSystem.GetFile(name), false);
                addOutput(fileSystem.GetFileContents(name));
                break;
            case "cp":
                CopyFile(fileSystem.GetFile(name));
                break;
            case "rm":
                DeleteFile(fileSystem, fileSystem.GetFile(name).FileName);
                break;
        }
    }

    /// <summary>
    /// Copies into the local documents; a file of the same name there refuses the copy.
    /// </summary>
    void CopyFile(OS_File _file)
    {
        // The local InternalFileSystem refuses the copy by returning false, and then nothing is
        // reported to the mission.
        if (!FindObjectOfType<InternalFileSystem>().CopyFile(_file))
        {
            addOutput(_file.FileName + " already exists on your local machine");
            return;
        }

        addOutput(_file.FileName + " copied to your local machine");

        // The observer is optional; with no mission running, the copy simply succeeds.
        MissionObserver _observer = FindObjectOfType<MissionObserver>();
        if (_observer != null)
        {
            _observer.CheckFileCopied(_file.FileName);
        }
    }

    void DeleteFile(OS_FileSystem _fileSystem, string _fileName)
    {
        // The file is deleted before the refresh, so the refreshed listing no longer contains it.
        _fileSystem.DeleteFile(_fileName);
        addOutput(_fileName + " deleted");
        // Refreshes the file browser's listing without the deleted file.
        consoleRef.UpdateFolderInputEntry(_fileSystem.CurrentFolder);

        MissionObserver _observer = FindObjectOfType<MissionObserver>();
        if (_observer != null)
        {
            _observer.CheckFileDeleted(_fileName);
        }
    }

    private void ShowHelp(Command cmd)
    {
        // The default case covers dir, ls and any other command routed here.
        switch (cmd.command)
        {
            case "cat":
                outputHelp(cmd, "CAT [filename] - Reads the specified file on the connected PC");
                break;
            case "cd":
            case "cd..":
                outputHelp(cmd, "CD [folder name] - Moves into the specified folder on the connected PC. CD.. moves up one folder");
                break;
            case "cp":
                outputHelp(cmd, "CP [filename] - Copies the specified file to your local machine");
                break;
            case "rm":
                outputHelp(cmd, "RM [filename] - Deletes the specified file from the connected PC");
                break;
            default:
                outputHelp(cmd, "DIR - Lists the contents of the current folder");
                break;
        }
    }
}
