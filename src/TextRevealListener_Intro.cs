/*
 * Shows a button once the intro text reveal has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextRevealListener_Intro : TextRevealListener
{
    [SerializeField] private GameObject m_ButtonReveal = null;

    public override void TextComplete()
    {
        base.TextComplete();

        m_ButtonReveal.SetActive(true);
    }
}
