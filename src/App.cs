/*
 * Drives a panel's open and close on one GameObject. OnEnable caches its CanvasGroup,
 * CanvasGroupFade and WindowScaler and starts it non-interactive. OpenApp and CloseApp then pair a
 * scale tween and a fade with switching input on or off.
 */
using UnityEngine;

public class App : MonoBehaviour
{
    CanvasGroup CanvasRef;
    CanvasGroupFade CanvasFader;
    WindowScaler Scaler;

    private void OnEnable()
    {
        CanvasRef = GetComponent<CanvasGroup>();
        CanvasFader = GetComponent<CanvasGroupFade>();
        Scaler = GetComponent<WindowScaler>();

        ToggleInteraction(false);
    }

    public void OpenApp()
    {
        Scaler.OpenWindow();
        CanvasFader.FadeIn();

        ToggleInteraction(true);
    }

    public void CloseApp()
    {
        Scaler.CloseWindow();
        CanvasFader.FadeOut();

        ToggleInteraction(false);
    }

    private void ToggleInteraction(bool enabled)
    {
        CanvasRef.interactable = enabled;
        // With blocksRaycasts off, clicks pass through the hidden panel to whatever lies behind
        // it.
        CanvasRef.blocksRaycasts = enabled;
    }
}
