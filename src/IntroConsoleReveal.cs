/*
 * Reveals a multi-line string one line at a time on whichever Text or TextMeshProUGUI sits on the
 * same object, then raises a completion event. Awake shows the background, caches the text
 * components and splits displayString into lines. A reveal runs as a coroutine started by name, so
 * it can be stopped by name when it is restarted or replaced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class IntroConsoleReveal : MonoBehaviour
{
    //Event which fires on completion of animation
    public delegate void ConsoleRevealCompleted();
    /// <summary>
    /// The event is static, so subscribers hear the completion of every instance.
    /// </summary>
    public static event ConsoleRevealCompleted OnConsoleRevealCompleted;

    Text displayText;
    TextMeshProUGUI displayText_UI;
    public string displayString;
    [SerializeField] private bool playBleeps;
    [SerializeField] private bool autoReveal;

    string[] chunkedStrings;
    /// <summary>
    /// Never reset. After a finished run it equals the line count, so a later beginReveal appends
    /// nothing and raises the event after one line period.
    /// </summary>
    int stringIndex;

    [SerializeField] private GameObject m_BootObject;
    [SerializeField] GameObject m_Background;
    [SerializeField] private float timePerLine = 0.1f;

    void Awake()
    {
        m_Background.SetActive(true);
        setTextComponent();
        GenerateArray();
    }

    void Start()
    {
        if (autoReveal)
        {
            beginReveal();
        }
    }

    private void GenerateArray()
    {
        // CRLF is listed before LF so that a Windows line break splits once, without leaving a
        // stray carriage return. The literal backslash-n lets breaks be typed in the Inspector,
        // and None keeps blank lines. "A\nB\\nC" gives A, B, C.
        chunkedStrings = displayString.Split(new string[]
        {
            "\r\n",
            "\n",
            "\\n"
        }
        , System.StringSplitOptions.None);
    }

    /// <summary>
    /// Replaces the whole text at once. chunkedStrings is not rebuilt, so a later reveal still uses
    /// the lines split in Awake.
    /// </summary>
    public void setDisplayString(string _displayString)
    {
        StopCoroutine("revealAnimation");
        displayString = _displayString;

        // Text components are fetched when neither is found yet, so this works before Awake.
        if (displayText == null && displayText_UI == null)
        {
            setTextComponent();
        }

        setDisplayText(displayString);
    }

    private void setTextComponent()
    {
        displayText = GetComponent<Text>();
        displayText_UI = GetComponent<TextMeshProUGUI>();
    }

    public void beginReveal()
    {
        // Stopping first means two runs never append at the same time.
        StopCoroutine("revealAnimation");
        StartCoroutine("revealAnimation");
    }

    private string getChunkedString(int _index)
    {
        return chunkedStrings[_index];
    }

    IEnumerator revealAnimation()
    {
        // The timer counts down by frame time, and each time it reaches zero a line is appended
        // and the timer reset. When AddLine reports the end, the timer stays at or below zero and
        // the loop exits. With 0.1 s and three lines, lines appear at about 0.1, 0.2 and 0.3 s,
        // and the event fires near 0.4 s.
        float lineTimer = timePerLine;

        while(lineTimer > 0)
        {
            lineTimer -= Time.deltaTime;

            if(lineTimer <= 0)
            {
                bool isLastLine = AddLine(stringIndex);
                if(!isLastLine)
                {
                    lineTimer = timePerLine;
                    stringIndex++;
                }

            }
            yield return 0;
        }
        Reveal();
    }

    void Reveal()
    {
        // Raised when the last line is done, if anything listens.
        OnConsoleRevealCompleted?.Invoke();
    }

    void playAudio()
    {
        if(playBleeps)
        {

        }
    }

    bool AddLine(int lineNo)
    {
        if(lineNo < chunkedStrings.Length)
        {
            // Every line is prefixed with a newline, so even the first one starts below any text
            // already shown.
            appendDisplayText("\n" + chunkedStrings[lineNo]);
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Both components are written when both exist.
    /// </summary>
    private void setDisplayText(string _newText)
    {
        if (displayText != null)
        {
            displayText.text = _newText;
        }
        if (displayText_UI != null)
        {
            displayText_UI.text = _newText;
        }
    }

    private void appendDisplayText(string _newText)
    {
        if (displayText != null)
        {
            displayText.text = displayText.text + _newText;
        }
        if (displayText_UI != null)
        {
            displayText_UI.text = displayText_UI.text + _newText;
        }
    }

    /// <summary>
    /// A Text component wins over a TextMeshProUGUI; the method returns null when neither exists.
    /// </summary>
    private GameObject getDisplayTextGO()
    {
        if (displayText != null)
        {
            return displayText.gameObject;
        }
        if (displayText_UI != null)
        {
            return displayText_UI.gameObject;
        }
        return null;
    }
}
