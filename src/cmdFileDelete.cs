// Console command "rm": deletes a file on the accessed PC (body still to come).
public class cmdFileDelete : CommandProcess
{
}
