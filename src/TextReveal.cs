using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;

/// <summary>
/// Reveals text one character at a time.
/// </summary>
public class TextReveal : MonoBehaviour
{
    //private Text component.
    private Text displayText;

    /// <summary>
    /// TextMeshPro counterpart to displayText. Either or both may exist, and every write goes to
    /// whichever one is present.
    /// </summary>
    private TextMeshProUGUI displayText_UI;

    //set the text that will be displayed using string variable.
    public string displayString;

    //whether or not bleep sound should play.
    [SerializeField] private bool playBleeps = false;

    //reveal text automatically on scene start.
    [SerializeField] private bool autoReveal = false;

    //how long the text pauses between each character.
    [SerializeField] private float timePerCharacter = 0.02f;

    /// <summary>
    /// Whichever text component is present is cleared in Awake, so it shows nothing before a reveal.
    /// </summary>
    [SerializeField] private bool m_AutoClear = false;

    //individual chunk strings
    private string[] chunkedStrings;

    //index of string to go all the way up to
    private int stringIndex = 0;

    void Awake ()
    {
        setTextComponent();

        // Built once here from the Inspector string. Later calls to setDisplayString do not
        // rebuild it.
        GenerateArray();

        if (m_AutoClear)
        {
            setDisplayText(string.Empty);
        }
    }

    private void Start ()
    {
        if (autoReveal == true)
        {
            beginReveal();
        }
    }

    private void GenerateArray ()
    {
        // "\r\n" is listed before "\n" so Windows line endings split cleanly without leaving a
        // stray '\r'.
        chunkedStrings = displayString.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.None);
    }

    /// <summary>
    /// Preferable function to use for setting display text.
    /// </summary>
    public void setDisplayString (string _displayString)
    {
        // The name must match the coroutine method. Unity only stops coroutines by name if they
        // were started by name, so dots started by appendDots keep running.
        StopCoroutine("revealAnimation");

        displayString = _displayString;

        // Lets this be called before Awake has looked up the components.
        if (displayText == null && displayText_UI == null)
        {
            setTextComponent();
        }

        setDisplayText(displayString);
    }

    private void setTextComponent ()
    {
        //get display text and store as text component.
        displayText = GetComponent<Text>();

        displayText_UI = GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Public function to reveal text.
    /// </summary>
    public void Reveal ()
    {
        beginReveal();
    }

    /// <summary>
    /// Begins the text reveal animation.
    /// </summary>
    [ContextMenu("Reveal")]
    public float beginReveal ()
    {
        StopCoroutine("revealAnimation");
        StartCoroutine("revealAnimation");

        // Nominal time only. For example, 50 characters at 0.02 s each is 1 s, not counting frame
        // rounding.
        return getDuration();
    }

    public float getDuration()
    {
        return (timePerCharacter * displayString.Length);
    }

    public void appendDots(int dotAmount)
    {
        StartCoroutine(appendDotsRoutine(dotAmount));
    }

    IEnumerator appendDotsRoutine(int dotAmount)
    {
        int counter = 0;
        while (counter < dotAmount)
        {
            // One dot every 0.1 s, appended to whatever text is showing.
            yield return new WaitForSeconds(0.1f);
            appendDisplayText(".");
            playAudio();

            counter++;
        }
    }

    private string getChunkedString (int _index)
    {
        return chunkedStrings[_index];
    }

    IEnumerator revealAnimation ()
    {
        //create countdown between each character for pause.
        float countdown = timePerCharacter;

        //keep track of visible character count.
        int letterCount = 0;

        // Starts from empty so earlier text does not flash before typing begins.
        setDisplayText(displayString.Substring(0, letterCount));

        getDisplayTextGO().SetActive(true);

        //go through the entire string one character at a time.
        while (letterCount < displayString.Length)
        {
            //calculate amount of loops to play.
            float countdownRemaining = countdown;
            // Waits whole frames until at least one character's worth of time has passed.
            while (countdownRemaining > 0)
            {
                countdownRemaining -= Time.deltaTime;
                yield return 0;
            }

            //increase amount of visible typed characters.
            letterCount++;

            // Overshoot becomes extra characters so slow frames catch up. With 0.02 s per
            // character and a 0.05 s frame, the countdown ends at -0.03, so 3 characters are shown
            // in total.
            countdownRemaining = Mathf.Abs(countdownRemaining);
            while (countdownRemaining > 0)
            {
                countdownRemaining -= timePerCharacter;
                letterCount++;
            }

            // Clamped so Substring never reads past the end after a catch-up.
            if (letterCount > displayString.Length)
            {
                letterCount = displayString.Length;
            }

            //change text from 0 to whatever is the current word countered to letterCount.
            setDisplayText(displayString.Substring(0, letterCount));

            playAudio();
        }

        // Reached only if the loop finishes. An empty string notifies at once, and a stopped
        // reveal never notifies.
        TextRevealListener _listener = GetComponent<TextRevealListener>();

        if (_listener != null)
        {
            _listener.TextComplete();
        }
    }

    void playAudio()
    {
        if (playBleeps == true)
        {
        }
    }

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
