/*
 * Keypad check that grants access when the password matches, ignoring case.
 */
using UnityEngine;

public class Security_Keypad : SecurityBase
{
    public string Password;

    public bool CheckAccess(string _password)
    {
        if(_password.ToLower() == Password.ToLower())
            return true;

        return false;
    }
}
