/*
 * After InitiatePhreaker is called, waits two seconds, then fades out the Fader group while the
 * Background image's fill runs from full to empty over FillTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class App_Phreak : MonoBehaviour
{
    [SerializeField] private CanvasGroupFade Fader;
    [SerializeField] private Image Background;

    [SerializeField] private float FillTime = 0.3f;

    public void InitiatePhreaker()
    {
        LeanTween.delayedCall(2.0f, PhreakComplete);
    }

    private void PhreakComplete()
    {
        Fader.FadeOut();
        
        LeanTween.value(1.0f, 0.0f, FillTime).setOnUpdate((float _percentage) =>
        {
            Background.fillAmount = _percentage;
        }).setOnComplete(() =>
        {
            // This runs only once the fill reaches zero, so the group keeps blocking input and
            // raycasts for the whole animation.
            CanvasGroup _group = Fader.GetComponent<CanvasGroup>();
            _group.interactable = false;
            _group.blocksRaycasts = false;
        });
    }
}
