using UnityEngine;
using System.Threading;

public class AdjustFrameRate : MonoBehaviour {

	/// <summary>
	/// -1 hands the frame rate back to the platform default when this object goes.
	/// </summary>
	const int defaultFrameRate = -1;

	public int framerate = 60;

	float lastFrameTime;

	// Use this for initialization
	void Start ()
	{
		Application.targetFrameRate = framerate;
	}
	
	void OnDestroy()
	{
		Application.targetFrameRate = defaultFrameRate;
	}

	void Update ()
	{
		// Blocks the main thread for the rest of one frame period since the last Update, e.g. up to 16 ms at 60.
		Thread.Sleep(Mathf.Max(0, (int)((1f / framerate - (Time.realtimeSinceStartup - lastFrameTime)) * 1000)));
		lastFrameTime = Time.realtimeSinceStartup;
	}
}
