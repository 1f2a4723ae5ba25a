/*
 * Blends CanvasGroupAlphaClip inputs into the bound CanvasGroup's alpha each frame. The alpha seen
 * on the first processed frame becomes the default. Each frame, every input's alpha is added in
 * proportion to its weight, and the unweighted remainder is filled with the default. OnGraphStop
 * restores the default and clears the flag, so the next run captures it again.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;

namespace UGUI
{
    public class CanvasGroupAlphaMixerBehaviour : PlayableBehaviour
    {
        CanvasGroup m_TrackBinding;
        bool m_FirstFrameHappened;
        float m_DefaultAlpha;

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            m_TrackBinding = playerData as CanvasGroup;

            if (m_TrackBinding == null)
                return;

            if (!m_FirstFrameHappened)
            {
                // Captured once so that clip values blend back toward the group's own starting
                // alpha.
                m_DefaultAlpha = m_TrackBinding.alpha;
                m_FirstFrameHappened = true;
            }

            int inputCount = playable.GetInputCount();
            float totalWeight = 0f;      
            float totalAlpha = 0f;

            for (int i = 0; i < inputCount; i++)
            {
                float inputWeight = playable.GetInputWeight(i);
                ScriptPlayable<CanvasGroupAlphaBehaviour> inputPlayable = (ScriptPlayable<CanvasGroupAlphaBehaviour>)playable.GetInput(i);
                CanvasGroupAlphaBehaviour input = inputPlayable.GetBehaviour();
                
                totalAlpha += input.alpha * inputWeight;
                totalWeight += inputWeight;
            }

            // Example: one clip with alpha 1 at weight 0.25 and a default of 0.4 gives 0.25 + 0.4
            // * 0.75 = 0.55. With no weighted inputs, the default alpha is kept.
            m_TrackBinding.alpha = totalAlpha + m_DefaultAlpha * (1 - totalWeight);
        }

        public override void OnGraphStop(Playable playable)
        {
            if (m_TrackBinding == null)
                return;

            m_TrackBinding.alpha = m_DefaultAlpha;
            // Clearing the flag makes the next playback re-read the group's alpha as its default.
            m_FirstFrameHappened = false;
        }
    }
}
