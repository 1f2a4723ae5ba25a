/*
 * PlayBackward stops the director and jumps to just short of the end. Each Update then steps
 * director.time back by the frame's delta time and evaluates it manually, stopping and clearing
 * the flag once time reaches zero.
 */
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Reverses the timeline on the attached playable director
/// </summary>
[RequireComponent(typeof(PlayableDirector))]
public class ReverseTimeline : MonoBehaviour
{
    private PlayableDirector director; 
    private bool reverse;

    void Start()
    {
        director = this.GetComponent<PlayableDirector>();
    }

    // Update is called once per frame
    void Update()
    {
        if (reverse)
        {
            double time = director.time - Time.deltaTime;
            // Clamping to zero is what makes the exact zero comparison below succeed.
            if (time < 0.0)
                time = 0.0;

            director.time = time;
            director.Evaluate();

            if (time == 0.0)
            {
                director.Stop();
                reverse = false;
            }
        }
    }

    public void PlayBackward()
    {
        director.Stop();
        director.time = director.playableAsset.duration - 0.01f;
        director.Evaluate();
        reverse = true;
    }
}
