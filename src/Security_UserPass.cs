/*
 * Username and password check; both must match, each compared without regard to case.
 */
using UnityEngine;

public class Security_UserPass : SecurityBase
{
    public string Username;
    public string Password;

    public bool CheckAccess(string _username, string _password)
    {
        if (_username.ToLower() == Username.ToLower() && _password.ToLower() == Password.ToLower())
            return true;

        return false;
    }
}
