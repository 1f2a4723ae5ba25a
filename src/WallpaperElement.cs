/*
 * A wallpaper square that, after StartFade, waits a random delay and then fades its Image alpha
 * down and up forever between zero and SquareColor's alpha. Update only counts down the delay. The
 * Fader coroutine then advances a timer each frame and sets the alpha from the fraction done. At
 * the end of each transition it flips direction and picks a new random length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WallpaperElement : MonoBehaviour
{
    private Image SquareImage;
    public Color SquareColor;

    private float transitionTimer;
    private float transitionTime = 1.0f;

    [SerializeField] private float m_MinTransitionTime;
    [SerializeField] private float m_MaxTransitionTime;

    public float minDelayTime = 0.5f;
    public float delayRange = 1.0f;

    public bool preWarm;

    private bool waiting = true;

    private float _randomDelayWait;
    /// <summary>
    /// Counts up to _randomDelayWait while FadeStart is true.
    /// </summary>
    private float _delayTime;

    /// <summary>
    /// Starts false, so the first transition fades from SquareColor's alpha down to zero.
    /// </summary>
    private bool fadingIn;
    private bool FadeStart;

    private void Awake()
    {
        SquareImage = GetComponent<Image>();
    }

    private void Start()
    {
    }


    public void StartFade()
    {
        DelayedRequest();
    }

    private void DelayedRequest()
    {
        _delayTime = 0f;
        // delayRange is the upper limit, not an offset, so the defaults give a delay between 0.5
        // and 1.0 seconds.
        _randomDelayWait = Random.Range(minDelayTime, delayRange);

        FadeStart = true;
    }

    private void Update()
    {
        if(!FadeStart)
        {
            return;
        }

        _delayTime += Time.deltaTime;
        if(_delayTime >= _randomDelayWait)
        {
            FadeStart = false;
            // Clearing FadeStart first ensures the coroutine is started only once per StartFade.
            StartCoroutine(Fader());
        }
    }

    private void UpdateAlpha()
    {
        // This is the fraction of the current transition, so 0.3 seconds into a 1.5-second fade
        // gives 0.2. When fading out, it is inverted to 0.8.
        float _dimAlpha = transitionTimer / transitionTime;
        if(!fadingIn)
        {
            _dimAlpha = 1.0f - _dimAlpha;
        }
     
        // Scaled by SquareColor's own alpha, so the peak is that alpha rather than 1.
        float _newAlpha = (SquareColor.a) * _dimAlpha;

        SquareImage.color = new Color(SquareColor.r, SquareColor.g, SquareColor.b, _newAlpha);
    }

    private void GenerateRandomTransitionLength()
    {
        transitionTime = UnityEngine.Random.Range(m_MinTransitionTime, m_MaxTransitionTime);
    }

    IEnumerator Fader()
    {
        GenerateRandomTransitionLength();
        while(true)
        {
            transitionTimer += UnityEngine.Time.deltaTime;

            UpdateAlpha();

            if(transitionTimer >= transitionTime)
            {
                // Any time past transitionTime is dropped when the timer resets.
                transitionTimer = 0f;
                fadingIn = !fadingIn;
                GenerateRandomTransitionLength();
            }

            // Advances one step per frame.
            yield return 0;


        }

        
    }



}
