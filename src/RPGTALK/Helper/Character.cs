/*
 * Dialogue character asset: a speaker name, a default portrait, and named expressions, each
 * carrying a portrait, an animator bool name and a sound.
 */
using UnityEngine;

namespace RPGTALK.Helper {
	[CreateAssetMenu(fileName = "New Character", menuName="RPGTalk/Character", order = 12)]
	public class RPGTalkCharacter : ScriptableObject {

		public string dialoger;
		public Sprite photo;
		public Expression[] expressions;

	}

	[System.Serializable]
	public class Expression{

		public string name;
		public Sprite photo;
		public string boolInAnimator;
		public AudioClip audio;

	}
}
