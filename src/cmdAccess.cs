/*
 * Handles the access command. It finds the named device in the current network and either brings
 * that device's open window forward or connects to it. Unsecured or unlocked devices open at once
 * through HandleDeviceType. Locked keypad or username-password devices switch the console to
 * userPassword entry, and each typed line then reaches ProcessAccess. ProcessAccess fills
 * accessCredentials slot by slot and checks them once enough entries arrive.
 */
using System.Collections.Generic;
using UnityEngine;

public class cmdAccess : CommandProcess
{
    /// <summary>
    /// Slot in accessCredentials that the next typed entry overwrites.
    /// </summary>
    int PasswordAccessIndex;
    /// <summary>
    /// Preloaded with the expected values only so that each slot exists. ProcessAccess overwrites
    /// the slots by index with typed input, and a List indexer throws on a slot that does not
    /// exist.
    /// </summary>
    List<string> accessCredentials;

    AccessPoint storedDevice;
    SecurityType storedSecurityType;

    public override void processCommand(Command cmd)
    {
        base.processCommand(cmd);

        if (consoleRef.shouldDisplayHelp(cmd))
        {
            outputHelp(cmd, "Connect to named access point within the current network");
            return;
        }

        int paramsCount = cmd.parameters.Count;

        if (paramsCount == 0)
        {
            addOutput("The syntax of the command is incorrect");
            addOutput("Please supply a device name to connect to. Type /? to get get more help");
            return;
        }

        string connectedDeviceName = cmd.parameters[0];
        AccessPoint connectionDevice = consoleRef.FindAccessPoint(connectedDeviceName);
        
        if(connectionDevice == null)
        {
            addOutput(connectedDeviceName + " couldn't be found. Please check your spelling and try again");
            return;
        }

        //Check if device already has an open window
        Window accessWindow = OS_Ref.GetAccessPointWindow(connectionDevice);
        // An open window means the device is already accessed, so it is only brought forward.
        if(accessWindow!=null)
        {
            accessWindow.MoveToFront();
            return;
        }

        // Accessing the current device again skips the security prompt.
        if(consoleRef.connectedAccessPoint == connectionDevice)
        {
            //Previously connected
            HandleDeviceType(connectionDevice);
            return;
        }

        // A desktop connection must be ended with LEAVE first; other connected device types are
        // simply replaced.
        if(consoleRef.connectedAccessPoint != null && consoleRef.connectedAccessPoint.ObjectType == DeviceType.Desktop)
        {
            addOutput($"Currently connected to {consoleRef.connectedAccessPoint.ObjectName}. Please LEAVE before accessing other devices");
            return;
        }

        // Naming a hidden device exactly reveals it on the console.
        if(connectionDevice.isHidden)
        {
            connectionDevice.isHidden = false;
            consoleRef.RevealSpecificDevice(connectionDevice);
        }

        addOutput("Accessing " + connectedDeviceName);
        // Set before the security check because ProcessAccess reads the device back from
        // connectedAccessPoint.
        consoleRef.connectedAccessPoint = connectionDevice;

        //If device has security hack
        SecurityBase deviceSecurity = connectionDevice.GetComponent<SecurityBase>();
        if(deviceSecurity != null)
        {
            storedSecurityType = deviceSecurity.ProtectionType;
            storedDevice = null;
            
            if (storedSecurityType != SecurityType.none)
            {
                if (deviceSecurity.isLocked)
                {
                    storedDevice = connectionDevice;

                    PasswordAccessIndex = 0;
                    accessCredentials = new List<string>();

                    switch (storedSecurityType)
                    {
                        case SecurityType.keypad:
                            accessCredentials.Add(deviceSecurity.GetComponent<Security_Keypad>().Password);
                            consoleRef.currentEntryMode = consoleEntryMode.userPassword;
                            addOutput("password:");

                            consoleRef.OS_Ref.InstantiateKeypadWindow(connectionDevice.GetComponent<Keypad>());

                            break;
                        case SecurityType.password:
                            // Two slots are used: the username at 0 and the password at 1, in the
                            // order the prompts ask for them.
                            accessCredentials.Add(deviceSecurity.GetComponent<Security_UserPass>().Username);
                            accessCredentials.Add(deviceSecurity.GetComponent<Security_UserPass>().Password);
                            consoleRef.currentEntryMode = consoleEntryMode.userPassword;
                            addOutput("username:");
                            break;
                    }
                }
                else
                {
                    HandleDeviceType(connectionDevice);
                }
            }
            else
            {
                HandleDeviceType(connectionDevice);
            }
        }
        else
        {
            HandleDeviceType(connectionDevice);
        }
    }

    void HandleDeviceType(AccessPoint deviceRef)
    {
        // Desktops and keypads open through AccessUnlockedDevice, and cameras and vehicles open a
        // view window. Phones and any unlisted type open nothing.
        switch(deviceRef.ObjectType)
        {
            case DeviceType.Desktop:
                AccessUnlockedDevice(deviceRef);
                break;
            case DeviceType.Keypad:
                AccessUnlockedDevice(deviceRef);
                break;
            case DeviceType.Camera:
                consoleRef.OS_Ref.InstantiateCamera(deviceRef.GetComponent<SecurityCamera>());
                break;
            case DeviceType.Phone:
                break;
            case DeviceType.Vehicle:
                consoleRef.OS_Ref.InstantiateDroneCam(deviceRef.GetComponent<Drone>());
                break;
        }
    }

    public void AccessUnlockedDevice(AccessPoint deviceRef)
    {
        switch(deviceRef.ObjectType)
        {
            case DeviceType.Desktop:
                consoleRef.UpdateFolderInputEntry(deviceRef.ObjectName);
                consoleRef.OS_Ref.InstantiateFileBrowserWindow(deviceRef.GetComponent<OS_FileSystem>());
                consoleRef.connectedPC = deviceRef.GetComponent<ClientPC>();
                break;

            case DeviceType.Keypad:
                Window keypadWindow = OS_Ref.GetAccessPointWindow(deviceRef);
                // Reuses an open keypad window or creates one, then tells its keypad app that it
                // is unlocked.
                if(keypadWindow == null)
                {
                    keypadWindow = OS_Ref.InstantiateKeypadWindow(deviceRef.GetComponent<Keypad>());
                }

                KeypadApp keypadInstance = keypadWindow.GetComponent<KeypadApp>();
                keypadInstance.KeypadUnlocked(consoleRef);
                break;
        }

    }

    public override void ProcessAccess(Command cmd)
    {
        Debug.Log("Access: " + cmd.fullCommandString);

        base.ProcessAccess(cmd);

        // Example for a username-password device: the first entry fills slot 0 and the index
        // becomes 1, which prompts for the password. The second entry fills slot 1, the index
        // becomes 2, and both slots are checked.
        accessCredentials[PasswordAccessIndex] = cmd.command;
        PasswordAccessIndex++;

        AccessPoint _storedDevice = consoleRef.connectedAccessPoint;

        if (storedSecurityType == SecurityType.keypad)
        {
            if (PasswordAccessIndex == 1)
            {
                // A PIN takes one entry, and the index resets so a retry writes slot 0 again.
                PasswordAccessIndex = 0;

                Security_Keypad _deviceRef = _storedDevice.GetComponent<Security_Keypad>();

                bool correctCredentials = _deviceRef.CheckAccess(accessCredentials[0]);
                _deviceRef.isLocked = !correctCredentials;
                // Keeps the Keypad component's lock flag in step with the security component.
                _storedDevice.GetComponent<Keypad>().m_IsLocked = _deviceRef.isLocked;

                if (correctCredentials)
                {
                    addOutput("PIN accepted");
                    consoleRef.currentEntryMode = consoleEntryMode.standard;

                    HandleDeviceType(_storedDevice);
                }
                else
                {
                    // Entry mode stays userPassword, so the next typed line is another PIN
                    // attempt.
                    addOutput("PIN declined");
                    addOutput("password:");
                }
            }
        }
        else if (storedSecurityType == SecurityType.password)
        {
            if(PasswordAccessIndex == 1)
            {
                addOutput("password:");
            }
            if (PasswordAccessIndex == 2)
            {
                PasswordAccessIndex = 0;
                // Returns to standard entry whether or not the check passes, so a failed login
                // needs a new access command.
                consoleRef.currentEntryMode = consoleEntryMode.standard;

                Security_UserPass _deviceRef = _storedDevice.GetComponent<Security_UserPass>();

                bool correctCredentials = _deviceRef.CheckAccess(accessCredentials[0], accessCredentials[1]);
                _deviceRef.isLocked = !correctCredentials;

                if (correctCredentials)
                {
                    HandleDeviceType(_storedDevice);
                }
                else
                {
                    addOutput("Password incorrect");
                    consoleRef.connectedAccessPoint = null;
                }
            }
        }
    }

    public void DisconnectDevice(string deviceName)
    {
        // Resets the connection, the credentials and the entry mode, so later typed lines are
        // handled as ordinary commands.
        consoleRef.connectedAccessPoint = null;
        storedDevice = null;
        accessCredentials = new List<string>();

        consoleRef.currentEntryMode = consoleEntryMode.standard;
    }
}
