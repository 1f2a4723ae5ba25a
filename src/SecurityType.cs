/// <summary>
/// How a device is protected: not at all, by a keypad PIN, or by a username and password.
/// </summary>
public enum SecurityType
{
    none,
    keypad,
    password
}
