/*
 * Runs a text terminal: each frame it reads typed keys into an input line, and on Enter turns the
 * line into a Command, echoes it after the prompt, stores it in a newest-first history and routes
 * it by its first word to a handler component added to this GameObject. Handlers write back
 * through addOutput, which appends a line and redraws the whole history text. The entry mode can
 * send every line to a handler's ProcessAccess instead. Registered listeners hear each typed
 * character and each confirmed line. The connection state that handlers read and change is kept
 * here, and the prompt is built from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Console : MonoBehaviour
{
    /// <summary>
    /// Lines shown in the history pane, oldest first; updateConsole joins all of them again on
    /// every change.
    /// </summary>
    private List<string> textHistory = new List<string>();
    /// <summary>
    /// Entered commands with the newest at index 0, so the Up arrow moves to higher indices.
    /// </summary>
    private List<Command> commandHistory;
    private string storedDisplay = string.Empty;
    private string currentInput = string.Empty;
    /// <summary>
    /// Index of the history entry now shown in the input line; -1 means none is selected and the
    /// line is the user's own.
    /// </summary>
    private int currentSelectedCommandHistory = -1;

    [SerializeField]
    private TextMeshProUGUI HistoryText;
    [SerializeField]
    private TextMeshProUGUI FolderDisplay;
    [SerializeField]
    private TextMeshProUGUI EntryInput;

    private ConsoleSystem consoleSystem;
    public LocationController WorldData;
    public OS OS_Ref;

    public OpNetwork connectedNetwork;
    public List<AccessPoint> connectedAccessPoints;

    public AccessPoint connectedAccessPoint;
    public List<AccessPoint> activeAccessConnections;

    public ClientPC connectedPC;
    public List<Phone> connectedPhones;

    private cmdConnect connectCommand;
    private cmdPhreak phreakCommand;
    private cmdDoorControl doorCommand;
    private cmdScan scanCommand;
    private cmdHelp helpCommand;
    private cmdAccess accessCommand;
    private cmdNetMap netMapCommand;
    private cmdLaunch launchCommand;
    private cmdFileBrowser filebrowserCommands;
    private cmdUnlink unlinkCommand;
    private cmdFileDelete deleteCommand;

    public consoleEntryMode currentEntryMode;
    /// <summary>
    /// While true, Update returns before reading keys, so characters typed in those frames are
    /// never added to the line.
    /// </summary>
    public bool WaitingForCommandToFinish = false;

    private bool isLoadingMission;
    /// <summary>
    /// Position of the loading indicator within missionSpinCycle, whose characters are shown one
    /// per tick in order before wrapping back to the first.
    /// </summary>
    private int missionSpinCycleIndex = 0;
    private string missionSpinCycle = "/-''-";

    public TaskBar_Launcher Taskbar;

    /// <summary>
    /// Objects told of each typed character and of each confirmed non-empty line.
    /// </summary>
    private List<InputListener> m_ActiveListeners;

    private void Awake()
    {
        commandHistory = new List<Command>();
        consoleSystem = GetComponent<ConsoleSystem>();
        // Handlers are added before clearScreen and clearEntry run; those two write to HistoryText
        // and EntryInput, which must be assigned in the inspector.
        GenerateLinks();
        clearScreen();
        clearEntry();
        currentEntryMode = consoleEntryMode.standard;

        m_ActiveListeners = new List<InputListener>();
    }

    private void GenerateLinks()
    {
        // Each handler is added to this GameObject; on an active object Unity enables a new
        // component at once, so its OnEnable copies this console's OS_Ref and WorldData as they
        // are at this moment.
        connectCommand = gameObject.AddComponent<cmdConnect>();
        phreakCommand = gameObject.AddComponent<cmdPhreak>();
        scanCommand = gameObject.AddComponent<cmdScan>();
        helpCommand = gameObject.AddComponent<cmdHelp>();
        doorCommand = gameObject.AddComponent<cmdDoorControl>();
        accessCommand = gameObject.AddComponent<cmdAccess>();
        netMapCommand = gameObject.AddComponent<cmdNetMap>();
        launchCommand = gameObject.AddComponent<cmdLaunch>();
        filebrowserCommands = gameObject.AddComponent<cmdFileBrowser>();
        unlinkCommand = gameObject.AddComponent<cmdUnlink>();
    }
    private void Start()
    {
        outputIntroLogin();
    }

    public void clearScreen()
    {
        textHistory.Clear();
        updateConsole();
    }

    private void updateConsole()
    {
        storedDisplay = string.Empty;
        // Each line is prefixed with a newline, so the text begins with an empty line; the full
        // string is rebuilt every time a line is added or changed.
        foreach (string line in textHistory)
        {
            storedDisplay += "\n" + line;
        }
        HistoryText.text = storedDisplay;
    }

    private void clearEntry()
    {
        currentInput = string.Empty;
        updateInput();
    }

    private void updateInput()
    {
        EntryInput.text = currentInput;
    }

    private void Update()
    {
        // Recreates the history list if it is missing, so the history lookups below never meet
        // null.
        if (this.commandHistory == null)
        {
            this.commandHistory = new List<Command>();
        }

        if (WaitingForCommandToFinish)
        {
            return;
        }


        bool processInputString = true;

        // Up asks for the next older entry and Down the next newer one; either key also stops
        // typed text from being read this frame.
        if (Input.GetKeyDown( KeyCode.UpArrow ))
        {
            loadCommandHistory(currentSelectedCommandHistory + 1);
            processInputString = false;
        }
        if( Input.GetKeyDown( KeyCode.DownArrow ))
        {
            loadCommandHistory(currentSelectedCommandHistory - 1);
            processInputString = false;
        }

        // Left and Right move no cursor; they only stop typed text from being read in the frame
        // they are pressed.
        if (Input.GetKeyDown( KeyCode.LeftArrow ))
        {
            processInputString = false;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            processInputString = false;
        }

        if (processInputString)
        {
            // inputString holds the characters typed since the last frame: backspace deletes,
            // Enter or Return submits, and any other character is appended and passed on to
            // listeners.
            foreach (char c in Input.inputString)
            {
                if (c == "\b"[0])
                {
                    if (currentInput.Length != 0)
                    {
                        removeCharacter();
                    }
                }
                else if (c == "\n"[0] || c == "\r"[0])
                {
                    SendConfirm();
                }
                else
                {
                    addCharacter(c.ToString());
                }
            }

            
        }

        
        
    }

    public void AddListener(InputListener _listener)
    {
        m_ActiveListeners.Add(_listener);
    }

    public void RemoveListener (InputListener _listener)
    {
        m_ActiveListeners.Remove( _listener );
    }

    public void addCharacter(string newCharacter)
    {
        addCharacter( newCharacter, true );
    }

    /// <summary>
    /// With _propagate false the line is updated but listeners are not told.
    /// </summary>
    public void addCharacter(string newCharacter, bool _propagate)
    {
        currentInput += newCharacter;
        updateInput();

        if (!_propagate)
        {
            return;
        }
        
        // Listeners receive exactly the string that was appended to the line.
        foreach (InputListener _listen in m_ActiveListeners)
        {
            _listen.CharacterInput(newCharacter);
        }
    }

    public void removeCharacter()
    {
        // Backspace on an empty line leaves it unchanged but still redraws the input.
        if (currentInput.Length > 0)
        {
            currentInput = currentInput.Substring(0, currentInput.Length - 1);
        }

        updateInput();
    }

    public void SendConfirm()
    {
        // An empty line is ignored: nothing is stored, run or reported to listeners.
        if (currentInput.Length > 0)
        {
            Command newCommand = new Command(currentInput);
            executeCommand(newCommand);

            // Listeners are told only after the command has run and the input line has been
            // cleared.
            foreach(InputListener _listen in m_ActiveListeners)
            {
                _listen.ReceiveConfirm();
            }
        }
    }

    public void SendDirectCommand(string _input)
    {
        // Runs text as a command without echoing it or adding it to history, but still ends any
        // history browsing and clears the line.
        Command newCommand = new Command( _input );
        currentSelectedCommandHistory = -1;
        RunCommand( newCommand );
        clearEntry();
    }

    private void executeCommand(Command command)
    {
        // Inserting at 0 keeps the newest first; the echo joins the current prompt and the typed
        // text, so a prompt "PC1>" and the input "ls" show as "PC1>ls".
        commandHistory.Insert(0, command);
        addOutput(FolderDisplay.text + command.fullCommandString);
        currentSelectedCommandHistory = -1;
        RunCommand(command);
        clearEntry();
    }

    private void loadCommandHistory(int commandHistoryIndex)
    {
        // With two stored commands, Up from -1 loads index 0, the newest; Up again loads 1, and a
        // third Up asks for 2 and is ignored. Down from 0 gives -1 and clears the line, and Down
        // from -1 gives -2, which resets to -1 and clears it too.
        if (commandHistoryIndex > -1 && commandHistoryIndex < commandHistory.Count)
        {
            currentSelectedCommandHistory = commandHistoryIndex;
            currentInput = commandHistory[commandHistoryIndex].fullCommandString;
            updateInput();
        }
        else if (commandHistoryIndex == -1)
        {
            currentSelectedCommandHistory = commandHistoryIndex;
            clearEntry();
        }
        else if (commandHistoryIndex == -2)
        {
            currentSelectedCommandHistory = -1;

            clearEntry();
        }
    }

    private void RunCommand(Command cmd)
    {
        // In networkAccess or userPassword mode the whole line, whatever its first word, goes to
        // that handler's ProcessAccess, and the normal commands below are not run.
        bool specialState = false;
        switch( currentEntryMode)
        {
            case consoleEntryMode.networkAccess:
                connectCommand.ProcessAccess(cmd);
                specialState = true;
                break;
            case consoleEntryMode.userPassword:
                accessCommand.ProcessAccess(cmd);
                specialState = true;
                break;
        }

        if( specialState)
        {
            return;
        }

        // Matching uses the lowercased first word: "cd.." only reaches its case when typed with no
        // space, while "cd .." arrives as "cd" with the parameter "..".
        switch (cmd.command)
        {
            case "clear":
            case "cls":
                // clear and cls accept no parameters; anything after them prints the format
                // message instead.
                if (cmd.parameters.Count == 0)
                {
                    clearScreen();
                }
                else
                {
                    outputInvalidFormat(cmd, "clear");
                }
                break;
            case "help":
            case "?":
            case "h":
            case "/?":
                outputHelpFile(cmd);
                break;
            case "open":
            case "close":
                doorCommand.processCommand(cmd);
                break;
            case "access":
                accessCommand.processCommand(cmd);
                break;
            case "leave":
                unlinkCommand.processCommand(cmd);
                break;
            case "cat":
            case "cd":
            case "cd..":
            case "cp":
            case "dir":
            case "ls":
            case "rm":
                filebrowserCommands.processCommand(cmd);
                break;
            case "connect":
                connectCommand.processCommand(cmd);
                break;
            case "launch":
                launchCommand.processCommand(cmd);
                break;
            case "netmap":
                netMapCommand.processCommand(cmd);
                break;
            case "phreak":
                phreakCommand.processCommand(cmd);
                break;
            case "scan":
                scanCommand.processCommand(cmd);
                break;

            default:
                outputInvalidCommand(cmd);
                break;
        }
    }

    public List<AccessPoint> GenerateConnectedPoints()
    {
        // Refreshes the stored list from the connected network, so connectedNetwork must be set;
        // FindAccessPoint later searches this stored list.
        this.connectedAccessPoints = this.connectedNetwork.ConnectedAccessPoints();

        return this.connectedAccessPoints;
    }

    public bool shouldDisplayHelp(Command cmd)
    {
        bool useHelp = false;

        // Only the first parameter is checked, so "scan -h extra" shows help while "scan extra -h"
        // does not.
        if(cmd.parameters.Count == 0)
        {
        }
        else if( isHelpParameter( cmd.parameters[0]) )
        {
            useHelp = true;
        }

        return useHelp;
    }

    private bool isHelpParameter(string parameter)
    {
        bool isHelp = false;

        // Matching is exact and case-sensitive, so "-H" or "/HELP" is not treated as a help
        // request.
        switch (parameter)
        {
            case "-?":
            case "/?":
            case "-h":
            case "/h":
            case "-help":
            case "/help":
                isHelp = true;
                break;
            default:
                break;
        }

        return isHelp;
    }

    public void addOutput(string newText)
    {
        textHistory.Add(newText);
        updateConsole();
    }

    public void addOutputWithSpacing(string output)
    {
        // Puts an empty line before the text to set it apart from earlier output.
        addOutput(string.Empty);
        addOutput(output);
    }
    
    public void outputInvalidFormat(Command cmd, string expectedFormat)
    {
        // The expected format is printed on the line after the error.
        addOutput("Command \"" + cmd.command + "\" invalid format. Expected:\n" + expectedFormat);
    }

    private void outputInvalidCommand(Command cmd)
    {
        addOutput("ERROR: Unknown command \"" + cmd.command + "\"");
    }

    /// <summary>
    /// parameters[0] is shown as the command name, or the command itself when there is none.
    /// </summary>
    public void outputHelp(Command cmd, string help)
    {
        addOutput("Help file for command \"" + (cmd.parameters.Count > 0 ? cmd.parameters[0] : cmd.command) + "\"\n" + help);
    }

    private void outputCommandNotYetImplemented(Command cmd)
    {
        addOutput("This command has not yet been implemented.");
    }

    private void outputHelpFile(Command cmd)
    {
        // With a topic, prints that topic's line or a no-match message; without one, prints the
        // intro followed by the names from consoleSystem.GetAvailableCommands, one per line.
        if (cmd.parameters.Count > 0 )
        {
            switch (cmd.parameters[0])
            {
                case "access":
                    // Topics sent through outputHelp get a "Help file for command" header naming
                    // the topic, while those written with addOutput do not.
                    outputHelp(cmd, "ACCESS [access point] - Connects to an available device on the connected network");
                    break;
                case "clear":
                case "cls":
                    // Echoes the word typed, so "help cls" prints "cls: Clears the screen".
                    addOutput(cmd.parameters[0] + ": Clears the screen");
                    break;
                case "connect":
                    addOutput("CONNECT [network name] - Connect to named network in the area");
                    break;
                case "rm":
                    addOutput("RM [filename] - Deletes the specified file from the connected computer'");
                    break;
                case "copy":
                case "cp":
                    addOutput("CP [filename] - Copies the specified file to your local machine'");
                    break;
                case "open":
                    outputHelp(cmd, "OPEN [door id] - opens requested door");
                    break;
                case "close":
                    outputHelp(cmd, "CLOSE [door id] - close requested door");
                    break;
                case "netmap":
                    outputHelp(cmd, "NETMAP - Scans the currently connected network for visible devices that can be accessed");
                    break;
                case "phreak":
                    outputHelp(cmd, "PHREAK [telephone no] - Connects directly to an available phone specified by a telephone number");
                    break;
                case "scan":
                    outputHelp(cmd, "SCAN - Scans the available mission area for publicly available networks");
                    break;
                case "leave":
                    outputHelp(cmd, "LEAVE - If logged into a PC, disconnects from the selected PC");
                    break;
                default:
                    addOutput("No help topics match '" + cmd.parameters[0] + "'");
                    break;
            }
        }
        else
        {
            addOutput("These shell commands are defined internally.");
            addOutput("Type `help' to see this list.");
            addOutput("Type `help name' to find out more about the function `name'.");
            outputLine();
            addOutput("Available commands:");
            // consoleSystem is taken from this GameObject in Awake.
            List<string> commandList = consoleSystem.GetAvailableCommands();
            commandList.ForEach(_cmd =>
            {
                addOutput(_cmd);
            });
        }
    }

    private void outputIntroLogin()
    {
        addOutput("Space Solutions [Version 8.5.6134]X");
        addOutput("(c) 2019 Halcyon Systems. All rights reserved.");
        addOutput("If you need help, please type in 'help' for useful commands");
    }
    
    public void outputLine()
    {
        addOutput("------------------------------------");
    }

    public void outputNewline()
    {
        // Because updateConsole also prefixes each line with a newline, this shows as two line
        // breaks.
        addOutput("\n");
    }

    public void outputBeginMissionLoad()
    {
        // Sets the loading flag before starting the indicator loop, which runs until MissionLoaded
        // clears it.
        outputLine();
        addOutput("Loading Mission Data");
        isLoadingMission = true;
        // The coroutine is started by its name as a string, so renaming MissionLoadingText breaks
        // this call without a compile error.
        StartCoroutine("MissionLoadingText");
    }

    public void MissionLoaded()
    {
        // The loop notices the cleared flag at its next tick, within about 0.1 seconds, and then
        // writes the completion lines.
        isLoadingMission = false;

    }

    IEnumerator MissionLoadingText()
    {
        addOutput("Loading: /");
        missionSpinCycleIndex = 0;
        
        // Each tick rewrites whatever line is last, which stays the "Loading:" line only while
        // nothing else is output during the load.
        while(isLoadingMission)
        {
            string _char = getLoadIndicator(missionSpinCycleIndex);
            updateHistoryLine(textHistory.Count - 1, "Loading: " + _char);

            missionSpinCycleIndex++;
            if(missionSpinCycleIndex >= missionSpinCycle.Length)
            {
                missionSpinCycleIndex = 0;
            }

            // WaitForSecondsRealtime ignores Time.timeScale, so the indicator keeps turning while
            // the game is paused or slowed.
            yield return new WaitForSecondsRealtime(0.1f);
        }

        updateHistoryLine(textHistory.Count - 1, "Loading complete!");
        addOutput("Mission loaded");
        
    }

    private string getLoadIndicator(int _index)
    {
        // Any index past the end wraps back to the first character.
        if(_index >= missionSpinCycle.Length)
        {
            _index = 0;
        }

        return missionSpinCycle[_index].ToString();
    }

    private void updateHistoryLine(int lineNo, string newText)
    {
        // Indexes outside the list are ignored, for example -1 when the history is empty.
        if(lineNo >= 0 && lineNo < textHistory.Count )
        {
            textHistory[lineNo] = newText;
            updateConsole();
        }
    }


    public void LinkCommandsWithLocation()
    {
        // Finds the LocationController on the object tagged "WorldController" and assigns it to
        // the connect, phreak, door, scan, help, access and netmap handlers, replacing the copies
        // they took in OnEnable.
        LocationController _world = GameObject.FindGameObjectWithTag("WorldController").GetComponent<LocationController>();
        connectCommand.WorldData = _world;
        phreakCommand.WorldData = _world;
        doorCommand.WorldData = _world;
        scanCommand.WorldData = _world;
        helpCommand.WorldData = _world;
        accessCommand.WorldData = _world;
        netMapCommand.WorldData = _world;
    }

    public void UpdateFolderInputEntry()
    {
        // Prompt with no device or folder, as shown after leaving a PC.
        this.FolderDisplay.text = ">";
    }
    public void UpdateFolderInputEntry(string deviceName)
    {
        this.FolderDisplay.text = deviceName + ">";
    }

    public void UpdateFolderInputEntry( OS_Folder _folder )
    {
        UpdateFolderInputEntry( _folder, true );
    }

    public void UpdateFolderInputEntry(OS_Folder _folder, bool _propagate)
    {
        string newFolderString = string.Empty;
        List<string> folderMembers = new List<string>();
        bool complete = false;
        OS_Folder currentFolder = _folder;

        // Walks up the ParentFolder links from the given folder and collects each name; the root,
        // which has no parent, is never added.
        while (!complete)
        {
            if( currentFolder.ParentFolder == null)
            {
                complete = true;
            }
            else
            {
                folderMembers.Add(currentFolder.FolderName);
                currentFolder = currentFolder.ParentFolder;
            }
        }

        // connectedAccessPoint must be set here. The names are appended root-first: for root, then
        // "docs", then "mail" on device "PC1", the list is ["mail","docs"] and the prompt becomes
        // "PC1\docs\mail>", while the root folder alone gives "PC1>".
        newFolderString = connectedAccessPoint.ObjectName;
        for (int i = folderMembers.Count - 1; i >= 0; i--)
        {
            newFolderString = newFolderString + "\\";
            newFolderString = newFolderString + folderMembers[i];
        }
        

        newFolderString = newFolderString + ">";

        this.FolderDisplay.text = newFolderString;

        // The browser reference is read from the folder's file system even when _propagate is
        // false.
        FileBrowserApp _browser = _folder.m_FileSystemRef.m_BrowserAppRef;

        // With _propagate false only the prompt changes and the file browser is not told.
        if(_propagate)
        {
            _browser.FolderSelected( _folder, false );
        }
    }

    public void DisplayFileContents(string _display)
    {
        addOutput(_display);
    }

    public void DisconnectFromDevice(string deviceName)
    {
        // The access handler performs the disconnect, and the message is printed afterwards.
        this.accessCommand.DisconnectDevice(deviceName);
        this.addOutput("Disconnected from " + deviceName);
    }

    public void DisconnectFromPhone( Phone _phone)
    {
        if (connectedPhones.Contains(_phone))
        {
            // A phone that is not in the list is left alone.
            this.connectedPhones.Remove( _phone );
        }
    }

    public void LeavePC()
    {
        this.unlinkCommand.LeavePC();
    }

    public void RevealDevices()
    {
        this.netMapCommand.RevealDevices();
    }

    public void RevealSpecificDevice(AccessPoint _point)
    {
        this.netMapCommand.RevealSpecificDevice(_point);
    }

    public AccessPoint FindAccessPoint(string deviceName)
    {
        AccessPoint _foundPoint = null;

        // Compares names after upper-casing both sides, so the match ignores case; the first match
        // is returned, or null if none is found. It searches connectedAccessPoints as last stored,
        // for example by GenerateConnectedPoints.
        foreach(AccessPoint _point in this.connectedAccessPoints)
        {
            if(_point.ObjectName.ToUpper() == deviceName.ToUpper())
            {
                _foundPoint = _point;
                break;
            }
        }

        return _foundPoint;
    }
}
