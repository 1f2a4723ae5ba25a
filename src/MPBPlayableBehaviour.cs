/*
 * Per-clip data: the weight this clip pushes onto the bound MassPropertyBlock.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.Serialization;

[Serializable]
public class MPBPlayableBehaviour : PlayableBehaviour
{
	public float weight = 1.0f;
}
