using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// Shows the sprite of the most heavily weighted clip on the bound Image, and keeps the last shown
/// sprite as the default between clips.
/// </summary>
public class SpriteSequenceMixerBehaviour : PlayableBehaviour
{
	private PlayableDirector playableDirector;
    private Sprite m_DefaultSprite;
    private Image m_TrackBinding;
	private bool m_FirstFrameHappened;
    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        m_TrackBinding = playerData as Image;

        // Check if playabledirector found an attached director
        if (playableDirector == null)
        {
            // The graph's resolver is the director playing it. It is fetched once and then used
            // for the time-zero reset at the end of each frame.
            playableDirector = playable.GetGraph().GetResolver() as PlayableDirector;
        }

        if (m_TrackBinding == null)
            return;


        // Until the first frame, and again after a stop or a rewind to zero, the first sprite of
        // the first clip becomes the default.
        if (!m_FirstFrameHappened)
        {
            SetDefaultSprite(playable);
        }

        int inputCount = playable.GetInputCount();

        // keep track of the clip that most influences the mixer's result.
        int topInputIndex = -1;

        // find the most influential input
        for (int i = 0; i < inputCount; i++)
        {
            float weight = playable.GetInputWeight(i);

            // don't consider inputs with zero influence
            if (weight > 0)
            {
                // The ">=" makes the later input win ties, so during an even crossfade the later
                // clip's sprite shows.
                if (topInputIndex == -1 || weight >= playable.GetInputWeight(topInputIndex))
                {
                    topInputIndex = i;
                }
            }
        }

        // We found the most influential input, update the track binding
        if (topInputIndex != -1)
        {
            // Every input must be a SpriteSequenceBehaviour playable with at least one sprite, or
            // the cast or the indexing below throws.
            var inputPlayable = (ScriptPlayable<SpriteSequenceBehaviour>)playable.GetInput(topInputIndex);
            SpriteSequenceBehaviour input = inputPlayable.GetBehaviour();

            // Basic infinite loop checks
            // Has to start at 0 and Global time cant be 0 (Timeline will set the time of the playable once on start outside of .start)
            bool isLoop = topInputIndex == 0 && inputPlayable.GetTime() != playable.GetTime();
            // If we have the maximum duration, we know we have an infinite timeline
            bool isInfinite = inputPlayable.GetDuration() > 1000000;
            // We assume its looping the first iteration, until we check for it
            double localTime = (playable.GetTime() - inputPlayable.GetTime());

            // If we go past the first iteration, we know we're looping
            if (localTime > 0)
            {
                isLoop = false;
            }

            // This is the current duration of the current clip
            double clipDuration = inputPlayable.GetDuration();

            // If the clip is infinite, lets subtract 1000000 from the duration to find the real clip duration, so our normalized time is accurate
            if (isInfinite)
            {
                // Durations above 1000000 are read as carrying a 1000000 offset, so 1000002.5
                // becomes a real duration of 2.5 seconds.
                clipDuration -= 1000000;
            }

            double normalizedTime = (inputPlayable.GetTime() / clipDuration);
            // For example, a clip at local time 1.2 of 2 seconds with 10 sprites gives 0.6 and
            // frame 6.
            int frame = (int)((normalizedTime) * input.sprites.Length);
            // At or past the clip's end, the frame equals the sprite count, and the clamp turns it
            // into the last index.
            m_TrackBinding.sprite = input.sprites[Mathf.Clamp(frame, 0, input.sprites.Length - 1)];

            // Handles posing at the last sprite between 2 clips
            if (frame >= input.sprites.Length - 1)
            {
                // Once the last frame is reached, that sprite becomes the default, so a gap after
                // the clip keeps showing it instead of blanking.
                SetDefaultSprite(playable, input, frame);
            }
        }
        else
        {
            m_TrackBinding.sprite = m_DefaultSprite;
        }

        // Small fix for timeline being funky with director in the stop state. This will reset the default sprite to the first frame, if we rewind, so replaying the clip works
        if(playableDirector.time == 0)
        {
            m_FirstFrameHappened = false;
        }
    }

    /// <summary>
    /// The first call ignores its arguments and uses the first sprite of input 0. Later calls need
    /// a non-null spriteInput.
    /// </summary>
    public void SetDefaultSprite(Playable playable, SpriteSequenceBehaviour spriteInput = null, int spriteIndex = -1)
    {
        var firstPlayable = (ScriptPlayable<SpriteSequenceBehaviour>)playable.GetInput(0);
        SpriteSequenceBehaviour input = firstPlayable.GetBehaviour();
        if (!m_FirstFrameHappened)
        {
            m_DefaultSprite = input.sprites[0];
            m_TrackBinding.sprite = m_DefaultSprite;
            m_FirstFrameHappened = true;
        }
        else
        {
            m_DefaultSprite = spriteInput.sprites[Mathf.Clamp(spriteIndex, 0, spriteInput.sprites.Length - 1)];
            m_TrackBinding.sprite = m_DefaultSprite;
        }
    }

    public override void OnGraphStop(Playable playable)
    {
		// The flag is cleared before the binding check, so the next play starts from the first
		// sprite even when nothing was bound.
		m_FirstFrameHappened = false;
        if (m_TrackBinding == null)
            return;

        m_TrackBinding.sprite = m_DefaultSprite;
    }
}
