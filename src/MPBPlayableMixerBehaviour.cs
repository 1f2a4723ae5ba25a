/*
 * Blends the weights of the active clips on an MPBPlayableTrack and writes the result to the bound
 * MassPropertyBlock each frame. Any share the clips leave uncovered is filled with the weight the
 * component had on the first processed frame, and that weight is restored when the graph stops.
 */
using UnityEngine;
using UnityEngine.Playables;

public class MPBPlayableMixerBehaviour : PlayableBehaviour
{
	float m_DefaultWeight;
	MassPropertyBlock m_TrackBinding;
	bool m_FirstFrameHappened;

	public override void ProcessFrame(Playable playable, FrameData info, object playerData)
	{
		m_TrackBinding = playerData as MassPropertyBlock;

		if (m_TrackBinding == null)
			return;

		if (!m_FirstFrameHappened)
		{
			m_DefaultWeight = m_TrackBinding.weight;
			m_FirstFrameHappened = true;
		}

		int inputCount = playable.GetInputCount();

		float weightedWeight = 0f;
		float totalWeight = 0f;

		for (int i = 0 ; i < inputCount ; i++)
		{
			float inputWeight = playable.GetInputWeight(i);
			ScriptPlayable<MPBPlayableBehaviour> inputPlayable =
				(ScriptPlayable<MPBPlayableBehaviour>)playable.GetInput(i);
			MPBPlayableBehaviour input = inputPlayable.GetBehaviour();

			weightedWeight += input.weight * inputWeight;
			totalWeight += inputWeight;
		}

		// Example: one clip with weight 0.8 at input weight 0.5 and a default of 0.2 gives 0.4 +
		// 0.2 × 0.5 = 0.5.
		m_TrackBinding.weight = weightedWeight + m_DefaultWeight * (1f - totalWeight);
	}

	public override void OnGraphStop(Playable playable)
	{
		m_FirstFrameHappened = false;

		if (m_TrackBinding == null)
			return;

		m_TrackBinding.weight = m_DefaultWeight;
	}
}
