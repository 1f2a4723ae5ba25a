/*
 * Scrolls a voicemail's text leftward across its rect for the voicemail's length. SetData sets the
 * text, rebuilds its mesh so preferredWidth is current, and stores the duration. BeginScrolling
 * starts the text at x = 0. StopScrolling cancels the tween and parks the text at half its width.
 */
using UnityEngine;
using TMPro;

public class VoicemailTextScroll : MonoBehaviour
{
    private float scrollTime;
    
    [SerializeField] private TextMeshProUGUI TextMeshProComponent;
    private RectTransform m_textRectTransform;

    private void Awake()
    {
        m_textRectTransform = TextMeshProComponent.GetComponent<RectTransform>();
    }

    public void SetData(VoicemailData _data)
    {
        SetText(_data.StringData);
        SetScrollTime(_data.VoicemailLength);
    }

    public void BeginScrolling()
    {
        float textWidth = TextMeshProComponent.preferredWidth;
        Vector3 startPosition = m_textRectTransform.localPosition;

        m_textRectTransform.localPosition = new Vector3(0f, startPosition.y, startPosition.z);

        // The text ends a quarter of its width past its own length, so 400-wide text over 8
        // seconds moves from 0 to -500.
        LeanTween.moveLocalX(TextMeshProComponent.gameObject, -textWidth * 1.25f, scrollTime);
    }

    public void StopScrolling()
    {
        // The scroll tween must be cancelled first, or it would keep overriding the position set
        // below.
        LeanTween.cancel(TextMeshProComponent.gameObject);
        float textWidth = TextMeshProComponent.preferredWidth;

        Vector3 startPosition = m_textRectTransform.localPosition;

        // Parks the text half its width to the right of zero, for example 200 for 400-wide text.
        m_textRectTransform.localPosition = new Vector3( textWidth / 2.0f, startPosition.y, startPosition.z);
    }

    private void SetText(string _displayText)
    {
        TextMeshProComponent.SetText(_displayText);
        TextMeshProComponent.SetAllDirty();
        TextMeshProComponent.ForceMeshUpdate(true);
    }

    private void SetScrollTime(float _scrollTime)
    {
        scrollTime = _scrollTime;
    }
}
