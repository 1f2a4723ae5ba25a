// Console command "scan": lists the mission area's public networks (body still to come).
public class cmdScan : CommandProcess
{
}
