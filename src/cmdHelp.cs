/// <summary>
/// Console command "help": Console prints the help itself; this only receives the mission's
/// WorldData.
/// </summary>
public class cmdHelp : CommandProcess
{
}
