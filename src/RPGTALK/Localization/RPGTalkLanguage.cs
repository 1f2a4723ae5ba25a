/*
 * Language asset holding an identifier, a main-language flag and the text files for that language.
 */
using UnityEngine;

namespace RPGTALK.Localization {
	[CreateAssetMenu(fileName = "NewLanguage", menuName="RPGTalk/Language", order = 12)]
	public class RPGTalkLanguage : ScriptableObject {

		public string identifier;
		public bool mainLanguage = false;
		public TextAsset[] txts;
	}
}
