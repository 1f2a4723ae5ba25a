// Console command "launch": opens a desktop app such as the job board (body still to come).
public class cmdLaunch : CommandProcess
{
}
