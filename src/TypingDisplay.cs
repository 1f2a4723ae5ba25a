/*
 * Animates a "typing" label by appending zero to three dots every half second until it is stopped.
 */
using UnityEngine;
using TMPro;
public class TypingDisplay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI TypingText = null;

    [SerializeField]
    private string DisplayString = "Client is typing";

    private int typingDotCounter;

    //animate the three dots

    public void ToggleTyping(bool isTyping)
    {
        if (isTyping)
        {
            StartTyping();
        }
        else
        {
            StopTyping();
        }
    }

    //handling for the lean tween
    [ContextMenu("Start Typing")]
    public void StartTyping()
    {
        // The counter restarts, so each start shows one dot at the first tick.
        typingDotCounter = 0;
        // The call is tied to this GameObject so StopTyping can cancel it by object. Ticks give 1,
        // 2, 3, then 0 dots, e.g. "Client is typing..." on the third.
        LeanTween.delayedCall(gameObject, 0.5f, () =>
        {
            typingDotCounter++;
            if(typingDotCounter >= 4)
            {
                typingDotCounter = 0;
            }

            string __display = DisplayString;
            for(int i = 0; i < typingDotCounter; i++)
            {
                __display += ".";
            }
            TypingText.SetText(__display);
        }).setRepeat(-1); //repeat infinitey
    }

    [ContextMenu("Stop Typing")]
    public void StopTyping()
    {
        //kill the lean tween;
        LeanTween.cancel(gameObject);
        // Restores the plain text with no dots.
        TypingText.SetText(DisplayString);
    }
}
