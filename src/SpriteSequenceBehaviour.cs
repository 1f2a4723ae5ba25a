/*
 * Per-clip data holding the sprites a sprite sequence clip carries.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.Serialization;

[Serializable]
public class SpriteSequenceBehaviour : PlayableBehaviour
{
	public Sprite[] sprites;
}
