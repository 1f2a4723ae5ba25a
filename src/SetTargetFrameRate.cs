/*
 * Sets the target frame rate on start, resets it to -1 on destroy, and sleeps the main thread one
 * frame period every Update (16 ms at 60).
 */
using System.Threading;
using UnityEngine;

public class SetTargetFrameRate : MonoBehaviour
{
    int defaultFrameRate = -1;
    public int framerate = 60;

    void Start()
    {
        Application.targetFrameRate = framerate;
    }

    void OnDestroy()
    {
        Application.targetFrameRate = defaultFrameRate;
    }

    void Update()
    {
        Thread.Sleep((int)((1.0f / framerate) * 1000));
    }
}
