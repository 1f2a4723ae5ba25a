/*
 * At startup, evaluates the attached PlayableDirector once at a tiny positive time.
 */
using UnityEngine;
using UnityEngine.Playables;

[DisallowMultipleComponent]
public class SampleTimelineAtStart : MonoBehaviour
{
    void Start()
    {
        PlayableDirector pd = GetComponent<PlayableDirector>();
        pd.time = float.Epsilon;
        pd.Evaluate();
    }
}
