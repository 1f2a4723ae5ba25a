/*
 * Start runs as a coroutine that waits delay seconds of scaled time, then activates target once.
 */
using UnityEngine;
using System.Collections;

public class EnableAfterDelay : MonoBehaviour {

    public float delay;
    public GameObject target;

	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(delay);
        target.SetActive(true);
	}

}
