/*
 * Fades the CanvasGroup on the same object to full or zero alpha over fadeTime with an in-out quad
 * ease, then raises OnFadeCompleted. Awake must run before any fade, because it fetches the group
 * and sets its starting alpha.
 */
using UnityEngine;

public class CanvasGroupFade : MonoBehaviour
{
    public delegate void FadeCompleted();
    public event FadeCompleted OnFadeCompleted;

    private CanvasGroup ImageGroup;

    [SerializeField] private float fadeTime;
    [SerializeField] private bool startAt0Alpha;
    [SerializeField] private float defaultAlpha;

    private void OnEnable()
    {
    }

    private void Awake()
    {
        ImageGroup = GetComponent<CanvasGroup>();
        // The first fade starts from defaultAlpha unless startAt0Alpha forces the start value.
        ImageGroup.alpha = defaultAlpha;
    }

    public void FadeIn()
    {
        // With startAt0Alpha set, each fade in starts from 0 and each fade out from 1, rather than
        // from the current alpha.
        if (startAt0Alpha)
        {
            ImageGroup.alpha = 0;
        }

        LeanTween.alphaCanvas(ImageGroup, 1.0f, fadeTime).setOnComplete(CanvasFadeCompleted).setEaseInOutQuad();
    }

    public void FadeOut()
    {
        if (startAt0Alpha)
        {
            ImageGroup.alpha = 1;
        }

        LeanTween.alphaCanvas(ImageGroup, 0.0f, fadeTime).setOnComplete(CanvasFadeCompleted).setEaseInOutQuad();
    }

    void CanvasFadeCompleted()
    {
        if(OnFadeCompleted != null)
        {
            OnFadeCompleted();
        }
    }
}
