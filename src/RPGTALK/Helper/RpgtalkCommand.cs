/*
 * Plain data holders for a dialogue system: a parsed line with its speaker and text, variables,
 * and markers for rich-text tags, inline sprites, dubs, speed changes, questions, jitter,
 * per-character settings and save points. Most markers record a line and a character position,
 * both starting at -1. Several carry a boolean such as alreadyGone, alreadyHappen or
 * alreadyInPlace.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RPGTALK.Helper {
	public class RpgtalkElement{
		public bool hasDialog;
		public string speakerName;
		public string originalSpeakerName;
		public string dialogText;
		public string expression;
		public bool allowPlayerAdvance = true;
		/// <summary>
		/// Debug form: the dialog flag in brackets, then speaker::text and a newline, for example
		/// (True)Guard::Hello.
		/// </summary>
		public override string ToString(){
			return "(" + hasDialog + ")" + speakerName + "::" + dialogText + "\n";
		}
	}

	[System.Serializable]
	public class RPGTalkVariable{
		public string variableName;
		public string variableValue;
	}

	[System.Serializable]
	public class RPGTalkRichText{
		public int lineWithTheRichText;
		public int initialTagPosition;
		public string initialTag;
		public int finalTagPosition;
		public string finalTag;
	}

	[System.Serializable]
	public class RPGTalkSprite{
		public Sprite sprite;
		public float width = 1, height = 1;
		/// <summary>
		/// Line and position are hidden from the inspector and start at -1.
		/// </summary>
		[HideInInspector]
		public int lineWithSprite = -1;
		[HideInInspector]
		public int spritePosition = -1;
		[HideInInspector]
		public bool alreadyInPlace;
		public RuntimeAnimatorController animator;
	}

	[System.Serializable]
	public class RPGTalkDub{
		public int dubNumber;
		public int lineWithDub = -1;
	}

	[System.Serializable]
	public class RPGTalkSpeed{
		public int speed;
		public int lineWithSpeed = -1;
		public int speedPosition = -1;
		public bool alreadyGone;
	}

	[System.Serializable]
	public class RPGTalkQuestion{
		public string questionID;
		/// <summary>
		/// Starts as an empty list, so choices can be added without a null check.
		/// </summary>
		public List<string> choices = new List<string>();
		public int lineWithQuestion = -1;
		public bool alreadyHappen;
	}

	[System.Serializable]
	public class RPGTalkCharacterSettings{
		[Tooltip("What is the Character that those settings represent?")]
		public RPGTalkCharacter character;
		[Tooltip("Who to follow?")]
		public Transform follow;
		[Tooltip("If he is following someone, should there be an offset?")]
		public Vector3 followOffset;
		[Tooltip("The animations should happen in a different Animator than the one set on RPGTalk?")]
		public Animator animatorOverwrite;
		public RPGTalkCharacterSettings(){
		}
	}

	public class RPGtalkSaveStatement{
		public string lineToStart;
		public string lineToBreak;
		public string savedData;
		public int modifier;
	}

	[System.Serializable]
	public class RPGTalkJitter{
		public int lineWithJitter = -1;
		public int jitterPosition = -1;
		/// <summary>
		/// Jitter defaults are angle 1 and amount 1, applied to one character.
		/// </summary>
		public float angle = 1;
		public float jitter = 1;
		public int numberOfCharacters = 1;
		public bool alreadyGone;
	}
}
