/// <summary>
/// What the console does with an entered line: run it as a command, pass it to a pending
/// network or device access prompt, or ignore it.
/// </summary>
public enum consoleEntryMode
{
    standard,
    networkAccess,
    userPassword,
    disabled
}
