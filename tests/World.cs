// Test helper: a fresh engine world for component tests, stepped frame by frame.
using UnityEngine;

public static class World
{
    public const float Frame = 1f / 30f;

    /// <summary>Empty loaded scene at time 0, the game's static state as at a fresh start.</summary>
    public static void Fresh()
    {
        Engine.Reset();
        GameHost.ResetGameStatics();
        Random.InitState(1);
    }

    public static void Step(int frames = 1, float dt = Frame)
    {
        for (int i = 0; i < frames; i++)
            Engine.Step(dt);
    }

    public static void Run(float seconds, float dt = Frame)
    {
        Step((int)System.Math.Ceiling(seconds / dt - 1e-4), dt);
    }

    /// <summary>An object whose components wake only when Wake is called, so fields can be set first.</summary>
    public static GameObject Asleep(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.SetActive(false);
        return go;
    }

    public static void Wake(GameObject go)
    {
        go.SetActive(true);
    }
}
