// Console file commands on the accessed PC: dir, cd, cat, cp (body still to come).
public class cmdFileBrowser : CommandProcess
{
}
