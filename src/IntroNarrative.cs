/*
 * Waits for BootSystem's BootComplete callback and hides the loading object. Two seconds later it
 * plays the intro phone call asset on the director.
 */
using UnityEngine;
using TMPro;

using UnityEngine.Playables;

public class IntroNarrative : MonoBehaviour
{
    [SerializeField] private PlayableDirector m_PhoneCallDirector;
    [SerializeField] private PlayableAsset m_PhoneCall_Intro;

    public GameObject m_LoadObject;

    private void OnEnable()
    {
        BootSystem.BootComplete += BootFinished;
    }

    private void OnDisable()
    {
        BootSystem.BootComplete -= BootFinished;
    }

    void BootFinished()
    {
        m_LoadObject.SetActive(false);
        LeanTween.delayedCall(2.0f, StartPhoneCall);
    }

    void StartPhoneCall()
    {
        PlaySequence(m_PhoneCall_Intro);
    }

    void PlaySequence(PlayableAsset _playable)
    {
        m_PhoneCallDirector.playableAsset = _playable;
        // Rewinds to zero so the asset plays from its beginning even if the director has run
        // before.
        m_PhoneCallDirector.time = 0;
        m_PhoneCallDirector.Play();
    }
}
