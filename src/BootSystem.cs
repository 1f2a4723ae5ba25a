/*
 * Runs the startup sequence. When the intro console text finishes, it waits PreFadeDelay seconds,
 * hides the console and fades in the boot image. It then holds the image for BootLogoHold seconds,
 * switches the base skin to the desktop colour and fires the static BootComplete callback. With
 * enableBootSequence off, Awake skips straight to that last step.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class BootSystem : MonoBehaviour
{

    public delegate void OnBootCompleteDelegate();
    /// <summary>
    /// Static, so listeners such as IntroNarrative can subscribe without a reference to this
    /// object.
    /// </summary>
    public static OnBootCompleteDelegate BootComplete;

    [SerializeField] private bool enableBootSequence = true;
    [SerializeField] private float PreFadeDelay = 0.5f;
    [SerializeField] private float BootLogoHold = 2.0f;

    [SerializeField] private IntroConsoleReveal LogText;
    [SerializeField] private CanvasGroupFade BootImage;
    [SerializeField] private Image BaseSkin;
    [SerializeField] private Color startColor;
    [SerializeField] private Color baseDesktopColor;

    [SerializeField] private OS OS_Controller;

    private void OnEnable()
    {
        if (enableBootSequence)
        {
            IntroConsoleReveal.OnConsoleRevealCompleted += LogTextCompleted;
        }
    }

    private void Awake()
    {
        BaseSkin.color = startColor;

        if (!enableBootSequence)
        {
            LogText.gameObject.SetActive(false);
            InitialBootFinished();
        }
    }

    void LogTextCompleted()
    {
        // Unsubscribes first, so a second reveal event cannot restart the sequence.
        IntroConsoleReveal.OnConsoleRevealCompleted -= LogTextCompleted;
        LeanTween.delayedCall(PreFadeDelay,RevealBootImage);
    }

    void RevealBootImage()
    {
        LogText.gameObject.SetActive(false);

        BootImage.OnFadeCompleted += BootImageRevealed;
        BootImage.FadeIn();
    }

    void BootImageRevealed()
    {
        BootImage.OnFadeCompleted -= BootImageRevealed;

        LeanTween.delayedCall(BootLogoHold, InitialBootFinished);
    }

    void InitialBootFinished()
    {
        BaseSkin.color = baseDesktopColor;
        BootImage.gameObject.SetActive(false);
        
        BootComplete.Invoke();
    }
}
