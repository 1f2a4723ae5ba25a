/*
 * Keeps a TextMeshPro label in step with the language. On Awake it subscribes to
 * Language.onLanguageChanged and fills in the translation of its content key, and it unsubscribes
 * when destroyed.
 */
using UnityEngine;
using TMPro;

public class UpdateLabelOnLanguageChange : MonoBehaviour
{
    public TMP_Text label;
    public string content = string.Empty;

    void Awake()
    {
        if (label == null)
            label = GetComponent<TMP_Text>();
        Language.onLanguageChanged += PopulateLabel;

        if (!string.IsNullOrEmpty(content))
            PopulateLabel();
    }        

    void OnDestroy()
    {
        Language.onLanguageChanged -= PopulateLabel;
    }
    
    void EnableLabel(TMP_Text t, bool show)
    {
        t.gameObject.SetActive(show);
    }
    
    public void PopulateLabel()
    {
        // Hidden only when it has neither text of its own nor a key to translate.
        if (string.IsNullOrEmpty(label.text) && string.IsNullOrEmpty(content))
        {
            EnableLabel(label, false);
            return;
        }

        EnableLabel(label, true);

        string translatedString = Language.GetDictionaryValue(content);
        // With an empty content key the result is empty, so the label keeps its own text. An
        // unknown key comes back as written, with its brackets swapped.
        if (!string.IsNullOrEmpty(translatedString))
        {
            label.SetText(translatedString);
            label.ForceMeshUpdate(true);
        }
    }    
}
