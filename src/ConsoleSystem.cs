/*
 * Supplies the help text for the in-game console: GetAvailableCommands builds a new list of
 * command descriptions on each call, and the two fields hold scene references that can be assigned
 * in the Unity inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConsoleSystem : MonoBehaviour {
    public LocationController WorldData;

    [SerializeField]
    private OS OS_Ref;

    /// <summary>
    /// Each entry is one display line in the form "name - description". Aliases share a line
    /// separated by a pipe, as in "clear|cls". A line of dashes and a heading split the general
    /// commands from the file commands.
    /// </summary>
    public List<string> GetAvailableCommands() {
        List<string> ReturnedList = new List<string> ();
        ReturnedList.Add ("access - Connects to an available device on the connected network");
        ReturnedList.Add ("clear|cls - Clears the screen");
        ReturnedList.Add ("close - Close the requested door");
        ReturnedList.Add ("connect - Connect to a named network in the area");
        ReturnedList.Add ("leave - If logged into a PC, disconnects from the connected PC");
        ReturnedList.Add ("netmap - Scans the currently connected network for visible devices");
        ReturnedList.Add ("open - Opens requested door");
        ReturnedList.Add ("phreak - Connects directly to phone specified by a telephone number");
        ReturnedList.Add ("scan - Scans mission area for publicly available networks");
        ReturnedList.Add ("-----------------");
        ReturnedList.Add ("File commands");
        ReturnedList.Add ("cat - Reads the specified file on a connected PC");
        ReturnedList.Add ("cp - Copues the specified file from the connected PC to local machine");
        ReturnedList.Add ("rm - Deletes the specified file on a connected PC");
        ReturnedList.Add ("cd - Moves into the specified folder on a connected PC");
        ReturnedList.Add ("dir - Lists the contents of the current folder");

        return ReturnedList;
    }
}
