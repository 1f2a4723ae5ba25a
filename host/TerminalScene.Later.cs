// Parts of the Terminal scene filled by later work.
using UnityEngine;

public partial class TerminalScene
{
    void BuildWallpaper(GameObject desktop) { }
    void BuildWindowPrefabs() { }
    void BuildMissionSystems() { }
}
