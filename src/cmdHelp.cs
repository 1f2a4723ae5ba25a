// Console command "help": Console prints the help itself; this only receives the mission's WorldData.
public class cmdHelp : CommandProcess
{
}
