// Registers the scenes the host can load, by the names the game asks for.
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.RegisterScene(TerminalScene.Name, TerminalScene.Build);
        SceneManager.RegisterScene(SandboxScene.Name, SandboxScene.Build);
    }
}
