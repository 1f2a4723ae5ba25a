/*
 * One chat bubble that sets its text and time stamp, and can animate in by fading and sliding its
 * background from the left.
 */
using UnityEngine;
using TMPro;
public class IM_Message : MonoBehaviour
{

    [SerializeField]
    private TextMeshProUGUI TextDisplay = null;

    [SerializeField]
    private TextMeshProUGUI TimeStamp = null;

    [SerializeField]
    private GameObject Background = null;

    public void SetMessage(string _message)
    {
        TextDisplay.text = _message;
    }

    public void AnimateIn()
    {
        //pull the canvasGroup and fade in
        CanvasGroupFade __anim = GetComponent<CanvasGroupFade>();
        __anim.enabled = true;
        __anim.FadeIn();

        //pull the background and slide over from left
        RectTransform __background = Background.GetComponent<RectTransform>();
        // The position is captured before the 20-unit shift, so the tween returns the background
        // to its laid-out x, e.g. 0 → -20 → 0 over 0.3 seconds.
        Vector3 __startPos = __background.localPosition;
        __background.localPosition -= new Vector3(20f, 0f, 0f);
        LeanTween.moveLocalX(Background, __startPos.x, 0.3f).setEaseInOutQuad();
    }

    public void SetTimeStamp(string _time)
    {
        TimeStamp.SetText(_time);
    }
}
