/*
 * Drives an on-screen keypad linked to a Keypad object. Digit presses fill a fixed-length code
 * list and are mirrored through KeypadApp_InputListener, and a confirm is sent once every slot is
 * filled. Submitting pauses the buttons for a second and clears the code. Once unlocked, a status
 * screen replaces code entry, and its lock toggle updates both the Keypad and its Security_Keypad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using TMPro;

public class KeypadApp : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup m_CodeEntryGroup = null;   
    [SerializeField]
    private CanvasGroup m_UnlockPadScreen = null;

    [SerializeField]
    private TextMeshProUGUI m_KeypadNameDisplay = null;
    [SerializeField]
    private TextMeshProUGUI m_KeypadDisplay = null;
    [SerializeField]
    private List<Button> m_KeypadButtons = null;

    [SerializeField]
    private TextMeshProUGUI m_KeypadUnlockedDisplay = null;

    //4 digit code entry
    private int m_CurrentIndex = 0;
    public int m_PasscodeLength = 4;
    private List<int> m_KeycodeInput = null;

    //keypad link
    public Keypad m_LinkedKeypad;
    
    //remote display link
    private KeypadApp_InputListener m_InputListener;

    private void OnEnable()
    {
        //initialise
        InitialiseKeypad();

        //check status of panel
        ToggleCodeEntryScreen(true);
        ToggleDisplayScreen(false);

        m_InputListener = GetComponent<KeypadApp_InputListener>();

    }

    public void LinkKeypad(Keypad _keypad)
    {
        m_LinkedKeypad = _keypad;
        m_KeypadNameDisplay.SetText(m_LinkedKeypad.ObjectName);
    }


    /// <summary>
    /// Builds the readout one character per slot, so [3, 7, -1, -1] shows as "37--".
    /// </summary>
    public void SetDisplay()
    {
        string _display = string.Empty;
        m_KeycodeInput.ForEach(_digit =>
        {
            //for showing empty digit
            if(_digit == -1) 
            {
                _display += "-";
            } 
            else 
            {
                _display += _digit;
            }
        });

        m_KeypadDisplay.SetText(_display);
    }

    public void InputDigit(int _digit)
    {
        InputDigit(_digit, true);
    }

    public void InputDigit(int _digit, bool _propagate)
    {
        // Presses are ignored while the code-entry screen is hidden, e.g. after KeypadUnlocked.
        if (m_CodeEntryGroup.alpha == 0f)
        {
            return;
        }

        m_KeycodeInput[m_CurrentIndex] = _digit;

        //send a message to display
        if(_propagate) 
        {
            // With _propagate false, the digit is stored and shown but not sent through the
            // listener.
            m_InputListener.SendCharacter(_digit.ToString());
        }

        SetDisplay();

        m_CurrentIndex++;

        //started at 4, then confirm would try to input a 5th digit.
        if(m_CurrentIndex >= m_PasscodeLength) 
        {
            //sends a confirm to display
            m_InputListener.SendConfirm();
        }
    }

    public void RemoveDigit()
    {
        // Steps back one slot and marks it empty, and does nothing at index 0. Unlike InputDigit,
        // this always tells the console to remove a character.
        if(m_CurrentIndex > 0)
        {
            m_CurrentIndex--;
            m_KeycodeInput[m_CurrentIndex] = -1;
            SetDisplay();
            FindObjectOfType<Console>().removeCharacter();
        }
    }

    public void SubmitKeycode()
    {
        // The index resets at once, while the old digits stay in the list until the coroutine
        // clears them.
        m_CurrentIndex = 0;

        //pause for dramatic effect
        StartCoroutine(ProcessEntry());
    }

    IEnumerator ProcessEntry() 
    {
        //pause interact
        ToggleKeypadInteraction(false);

        // The buttons stay non-interactable for this one second. The list is then refilled with
        // -1, so the readout shows all dashes.
        yield return new WaitForSeconds(1);

        //reset the keypad
        InitialiseKeypad();
        SetDisplay();

        ToggleKeypadInteraction(true);
    }

    public void ToggleKeypadInteraction(bool _toggle)
    {
        m_KeypadButtons.ForEach(_button =>
        {
            _button.interactable = _toggle;
        });
    }

    /// <summary>
    /// The list is sized from m_PasscodeLength as it stands at each call, so length 4 gives [-1,
    /// -1, -1, -1].
    /// </summary>
    private void InitialiseKeypad()
    {
        //contains active code
        m_KeycodeInput = new List<int>();
        //0 - 3
        for(int i = 0; i < m_PasscodeLength; i++)
        {
            m_KeycodeInput.Add(-1);
        }
    }

    //toggles between the keypad and the unlocked display, as well as opening a session on the console.
    public void KeypadUnlocked(Console consoleRef)
    {
        // Swaps to the status screen, which also makes InputDigit ignore further presses, then
        // prints the panel's command help to the given console.
        ToggleCodeEntryScreen(false);
        ToggleDisplayScreen(true);

        //update lock status on the display
        m_KeypadUnlockedDisplay.SetText(m_LinkedKeypad.m_IsLocked == true ? "Locked" : "Unlocked");

        DisplayHelp(consoleRef);
    }

    //show help on console screen
    private void DisplayHelp(Console consoleRef)
    {
        consoleRef.addOutput("Welcome to FD-TORP Panel. Mod 9324");
        consoleRef.addOutput("Available commands:");
        consoleRef.addOutput("LOCK - Locks the panel");
        consoleRef.addOutput("UNLOCK - Unlocks the panel");
    }

    public void ToggleCodeEntryScreen(bool _display)
    {
        m_CodeEntryGroup.interactable = _display;
        m_CodeEntryGroup.alpha = _display ? 1f : 0f;
        m_CodeEntryGroup.blocksRaycasts = _display;
    }

    public void ToggleDisplayScreen(bool _display)
    {
        m_UnlockPadScreen.interactable = _display;
        m_UnlockPadScreen.alpha = _display ? 1f : 0f;
        m_UnlockPadScreen.blocksRaycasts = _display;
    }

    public void ToggleLockStatus(bool locked)
    {
        m_KeypadUnlockedDisplay.SetText(locked == true ? "Locked" : "Unlocked");

        //adjust on server
        Security_Keypad _keypad = m_LinkedKeypad.GetComponent<Security_Keypad>();
        // Writes the same value to the Security_Keypad component and to the Keypad's own flag so
        // both report the same lock state.
        _keypad.isLocked = locked;
        m_LinkedKeypad.m_IsLocked = locked;
    }

    public void Disconnect()
    {
        // Unregisters the InputListener on this object before asking the console to disconnect
        // from the device by its name.
        GetComponent<InputListener>().UnregisterListener();
        Console _console = FindObjectOfType<Console>();
        _console.DisconnectFromDevice(m_LinkedKeypad.ObjectName);
    }
}
