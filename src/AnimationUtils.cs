using UnityEngine;

/// <summary>
/// Extension helpers that scrub legacy Animation clips by hand by setting their time and sampling
/// once.
/// </summary>
public static class AnimationUtils  {

    /// <summary>
    /// Normalized value, 0.0 - 1.0 - corresponds to 0% - 100% along it's time length.
    /// You can optionally specify which clip index with the clipIndex parameter and animRangeStart/animRangeEnd
    /// to create your own start-to-finish range (instead of 0-100% you could use 10%-90% for example)
    /// </summary>
    /// <param name="animation"></param>
    /// <param name="value"></param>
    public static void SetNormalizedTime(this Animation animation, float value, int clipIndex = 0, float animRangeStart = 0, float animRangeEnd = 1f)
    {
        // Input is clamped to 0–1 and then mapped into the chosen sub-range, e.g. 0.5 over 0.1–0.9
        // gives 0.5, and 0 gives 0.1.
        value = Mathf.Clamp01(value);
        value = Mathf.Lerp(animRangeStart, animRangeEnd, value);

        string firstClipName = GetClipName(animation, clipIndex);
        if (string.IsNullOrEmpty(firstClipName))
        {
            LogNoClipWarning(animation);
            return;
        }

        // Enable, sample, then disable: the pose is applied a single time and the clip does not
        // keep playing on its own.
        animation[firstClipName].enabled = true;
        animation[firstClipName].weight = 1.0f;
        animation[firstClipName].normalizedTime = value;
        animation.Sample();
        animation[firstClipName].enabled = false;
    }

    /// <summary>
    /// Same as the index version, but the clip is the first whose name contains clipIndexName.
    /// </summary>
    public static void SetNormalizedTime(this Animation animation, float value, string clipIndexName, float animRangeStart = 0, float animRangeEnd = 1f)
    {
        value = Mathf.Clamp01(value);
        value = Mathf.Lerp(animRangeStart, animRangeEnd, value);

        string firstClipName = GetClipNameFromPartial(animation, clipIndexName);
        if (string.IsNullOrEmpty(firstClipName))
        {
            LogNoClipWarning(animation);
            return;
        }

        animation[firstClipName].enabled = true;
        animation[firstClipName].weight = 1.0f;
        animation[firstClipName].normalizedTime = value;
        animation.Sample();
        animation[firstClipName].enabled = false;
    }

    /// <summary>
    /// Returns 0 when nothing matches as well, so a miss cannot be told apart from the first clip.
    /// </summary>
    public static int GetClipIndex(this Animation animation, string clipName, bool exactMatch = false)
    {
        int clipIndex = 0;
        foreach (AnimationState state in animation)
        {
            // With exactMatch false, any clip whose name contains clipName matches, so the first
            // partial hit wins over a later exact one.
            if ((!exactMatch && state.name.Contains(clipName) || state.name == clipName)) //if name contains partial string or equals it
            {
                return clipIndex;
            }
            clipIndex++;
        }
        return 0;
    }

    /// <summary>
    /// Returns null when nothing matches; the callers above treat that as no clip.
    /// </summary>
    public static string GetClipNameFromPartial(this Animation animation, string clipName, bool exactMatch = false)
    {
        foreach (AnimationState state in animation)
        {
            if ((!exactMatch && state.name.Contains(clipName) || state.name == clipName)) //if name contains partial string or equals it
            {
                return state.name;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the normalized time (0.0 - 1.0) for the animation specified for the first clip attached to the animation component
    /// </summary>
    /// <param name="animation"></param>
    /// <returns></returns>
    public static float GetNormalizedTime(this Animation animation, int clipIndex)
    {
        string firstClipName = GetClipName(animation, clipIndex);
        if (string.IsNullOrEmpty(firstClipName))
        {
            LogNoClipWarning(animation);
            // -1 means no clip was found, since real normalized times are not negative.
            return -1;
        }

        return animation[firstClipName].normalizedTime;
    }

    /// <summary>
    /// Sets the time (seconds) for the first clip on the animation, set clipIndex to use a different clip
    /// You can optionally specify which clip index with the clipIndex parameter and animRangeStart/animRangeEnd
    /// to create your own start-to-finish range (instead of 0-100% you could use 10%-90% for example)
    /// </summary>
    /// <param name="animation"></param>
    /// <param name="value"></param>
    /// <param name="clipIndex"></param>
    public static void SetTime(this Animation animation, float value, int clipIndex = 0, float animRangeStart = 0, float animRangeEnd = 1f)
    {
        string firstClipName = GetClipName(animation, clipIndex);
        if (string.IsNullOrEmpty(firstClipName))
        {
            LogNoClipWarning(animation);
            return;
        }

        // The range bounds are fractions of the clip length: 0.1–0.9 on a 2 s clip clamps to
        // 0.2–1.8 s.
        float time = animation[firstClipName].length;
        value = Mathf.Clamp(value, animRangeStart * time, animRangeEnd * time);
        animation[firstClipName].enabled = true;
        animation[firstClipName].weight = 1.0f;
        animation[firstClipName].time = value;
        animation.Sample();
        animation[firstClipName].enabled = false;
    }

    public static float GetTime(this Animation animation, int clipIndex)
    {
        string firstClipName = GetClipName(animation, clipIndex);
        if (string.IsNullOrEmpty(firstClipName))
        {
            LogNoClipWarning(animation);
            return -1;
        }

        return animation[firstClipName].time;
    }

    public static AnimationState GetClip(this Animation animation, int clipIndex)
    {
        string firstClipName = GetClipName(animation, clipIndex);
        // Only null is tested, so an empty name would go on to the indexer.
        if (null != firstClipName)
        {
            return animation[firstClipName];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Out-of-range indices are clamped, so -1 gives the first clip and a too-large index gives the
    /// last; null is returned only when there is no component or no clip.
    /// </summary>
    public static string GetClipName(this Animation animation, int index)
    {
        if (!animation)
        {
            return null;
        }

        string[] animNames = new string[animation.GetClipCount()];
        int counter = 0;
        foreach (AnimationState state in animation)
        {
            animNames[counter] = state.clip.name;
            counter++;
        }
        if (animNames.Length == 0)
        {
            return null;
        }
        // Length - 0.1 truncated to int is Length - 1, the last valid index.
        return animNames[Mathf.Max(Mathf.Min(index, (int)(animNames.Length - 0.1f)), 0)];
    }

    /// <summary>
    /// Call this before driving clips with the setters so autoplay does not fight the sampled pose.
    /// </summary>
    public static void PrepareAnimationForTweening(this Animation animation)
    {
        if (animation)
        {
            animation.Stop();
            animation.playAutomatically = false;
        }
    }

    public static void LogNoClipWarning(Animation anim)
    {
    }
}
