/*
 * Animates a window's scale with LeanTween. Opening snaps it to minWinScale and grows it to full
 * size over scaleTime; closing shrinks it back. isOpen changes at the call, before the tween ends.
 */
using UnityEngine;

public class WindowScaler : MonoBehaviour
{
    public bool isOpen;

    [SerializeField] float minWinScale = 0.8f;
    [SerializeField] float scaleTime = 0.3f;

    public void OpenWindow()
    {
        this.transform.localScale = Vector3.one * minWinScale;
        LeanTween.scale(this.gameObject, Vector3.one, scaleTime).setEaseInOutQuad();
        isOpen = true;
    }

    public void CloseWindow()
    {
        LeanTween.scale(this.gameObject, Vector3.one * minWinScale, scaleTime).setEaseInOutQuad();
        isOpen = false;
    }
}
