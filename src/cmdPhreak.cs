// Console command "phreak": opens a phone by its number (body still to come).
public class cmdPhreak : CommandProcess
{
}
