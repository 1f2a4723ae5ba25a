/*
 * Routes console input to the KeypadApp on the same GameObject: digit characters become keypad
 * digits, and a received confirm submits the entered code.
 */
using UnityEngine;

public class KeypadApp_InputListener : InputListener {
    private KeypadApp m_KeypadApp;

    public override void OnEnable () {
        m_KeypadApp = GetComponent<KeypadApp> ();

        base.OnEnable ();
    }

    public override void CharacterInput (string _char) {
        base.CharacterInput (_char);

        // Non-digit characters such as "a" are dropped, while "7" reaches InputDigit as the number
        // 7.
        if (!"0123456789".Contains (_char))
            return; 

        m_KeypadApp.InputDigit (int.Parse (_char), false);
    }

    public override void SendCharacter (string _char) {
        base.SendCharacter (_char);
    }

    public override void ReceiveConfirm () {
        base.ReceiveConfirm ();

        m_KeypadApp.SubmitKeycode ();
    }

}
