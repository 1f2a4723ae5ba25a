// Console command "help": lists commands and explains a topic (body still to come).
public class cmdHelp : CommandProcess
{
}
