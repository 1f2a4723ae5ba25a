using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the default language loads in the editor.
/// </summary>
[ExecuteInEditMode]
public class LanguageSwapper : Singleton<LanguageSwapper>
{
    public string defaultLanguage = "en";

	void Awake()
    {
        SetDefaultLanguage();
	}

    [ContextMenu("Default Language")]
    void SetDefaultLanguage()
    {
        Language.DEFAULT_LANGUAGE = defaultLanguage;
        ChangeLanguage(Language.DEFAULT_LANGUAGE);
    }

    public void ChangeLanguage(string code)
    {
        // The chosen code becomes the default as well as the current language.
        defaultLanguage = code;
        Language.DEFAULT_LANGUAGE = defaultLanguage;
        Language.ChangeLanguage(Language.DEFAULT_LANGUAGE);
    }
}
