/*
 * Turns one typed line into a lowercased command word and its parameters, splitting on spaces and
 * dropping empty pieces.
 */
using System.Collections.Generic;

public class Command
{
    public string fullCommandString;
    public string command;
    public List<string> parameters;

    public Command(string commandString)
    {
        this.fullCommandString = commandString;
        this.parameters = new List<string>();

        string[] split = commandString.Split(new string[] { " " }, System.StringSplitOptions.RemoveEmptyEntries);
        this.command = split.Length > 0 ? split[0].ToLower() : string.Empty;

        // Parameters keep their case but lose every "#", so "Connect  #Net1" gives command
        // "connect" and parameters ["Net1"]; blank input gives an empty command and no parameters.
        for (int i = 1; i < split.Length; i++)
        {
            split[i] = split[i].Replace("#", string.Empty);
            this.parameters.Add(split[i]);
        }

    }
}
