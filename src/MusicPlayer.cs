/*
 * Plays the clips in random order without repeats. Each track is drawn from the pool of unused
 * indexes and removed from it, and the pool is refilled once empty. A coroutine polls until
 * playback stops and then starts the next track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public AudioSource MpPlayer;
    public List<AudioClip> Clips;
    private List<int> availableIndexes = new List<int>();

    private void Start()
    {
        NextTrack();
    }

    [ContextMenu("Next track")]
    void NextTrack()
    {
        SelectTrack();

        StartCoroutine(WaitForTrackToEnd());
    }

    void SelectTrack()
    {
        if(availableIndexes.Count == 0)
        {
            GenerateAvailableIndexes();
        }

        // Example: with pool [0, 2, 3], rng 1 picks clip 2 and leaves [0, 3].
        int rng = Random.Range(0, availableIndexes.Count);
        int selectedTrack = availableIndexes[rng];

        availableIndexes.RemoveAt(rng);


        MpPlayer.clip = Clips[selectedTrack];
        MpPlayer.Play();
    }

    void GenerateAvailableIndexes()
    {
        for (int i = 0; i < Clips.Count; i++)
        {
            availableIndexes.Add(i);
        }
    }

    IEnumerator WaitForTrackToEnd()
    {
        while (MpPlayer.isPlaying)
        {
            yield return new WaitForSeconds(0.01f);
        }

        NextTrack();
    }
}
