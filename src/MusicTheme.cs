/*
 * Plays a list of audio sections in order on one AudioSource, starting after initialDelay. Each
 * section runs in its own coroutine. That coroutine waits one clip length per pass until a forward
 * request arrives, then starts the coroutine for the next index. The shared requestForward flag
 * and clipIndex carry that handoff from one coroutine to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Attach a Audiosource component for this to work!
[RequireComponent(typeof(AudioSource))]
public class MusicTheme : Singleton<MusicTheme>
{
	[System.Serializable]
	public class MusicSection
	{
		public AudioClip clip;
		public bool loop;
	}

	public List<MusicSection> clipLibrary;

	private AudioSource audioSource;

	private bool requestForward;
	private int clipIndex;

	public float initialDelay = 1.0f;
	IEnumerator Start()
	{
		audioSource = GetComponent<AudioSource>();
		yield return new WaitForSeconds(initialDelay);
		StartMusic();
	}

	private void OnDestroy()
	{

	}
	void ResumeMusic()
	{
		audioSource.UnPause();
	}

	private void PauseMusic()
	{
		audioSource.Pause();

	}

    public AudioSource GetAudioSource() {
        return audioSource;
    }

	public void StartMusic()
	{
		StartCoroutine(PlayMusicSection(clipLibrary[0]));
	}

	public void RequestForward()
	{
		requestForward = true;
	}

	public void ForceForward()
	{
		StopAllCoroutines();
		// Jumps straight to the third entry, so clipLibrary needs at least three sections;
		// StopAllCoroutines first ends the chain that is playing.
		clipIndex = 2;
		requestForward = false;
		StartCoroutine(PlayMusicSection(clipLibrary[clipIndex]));
	}

	IEnumerator PlayMusicSection(MusicSection section)
	{
		audioSource.clip = section.clip;
		audioSource.loop = section.loop;
		audioSource.Stop();
		audioSource.Play();
		while (!requestForward)
		{
			// Dividing by pitch gives the real playback time: a 4-second clip at pitch 2 waits 2
			// seconds, and the flag is only checked after each wait.
			yield return new WaitForSeconds(audioSource.clip.length / audioSource.pitch);
			// this is to prevent infinite loops.
			if (!section.loop)
			{
				requestForward = true;
			}
		}

		requestForward = false;
		clipIndex++;

		// The last section has no next one, so the chain ends with it.
		if (clipIndex < clipLibrary.Count)
			StartCoroutine(PlayMusicSection(clipLibrary[clipIndex]));
	}


}
