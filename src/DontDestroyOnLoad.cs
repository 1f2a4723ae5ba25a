using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads; copies placed in later scenes are not removed.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
