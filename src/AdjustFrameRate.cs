using UnityEngine;
using System.Threading;

public class AdjustFrameRate : MonoBehaviour {

	/// <summary>
	/// -1 hands the frame rate back to the platform default when this object goes.
	/// </summary>
	const int defaultFrameRate = -1;

	public int framerate = 60;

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
		// Blocks the main thread for one frame period each Update, e.g. 16 ms at 60.
		Thread.Sleep((int)(1f / framerate * 1000));
	}
}
