using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Slider_SecurityCam : Slider
{

    [SerializeField]
    private SecurityCamWindow SecurityWindow;

    public override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        // Sends the current slidePercentage to the window once, before any drag.
        this.UpdateSlidePercentage();
    }

    private void Update()
    {
        // Zoom follows the slider only while it is held.
        if (this.isSliding == true)
        {
            // Updates the zoom value while we are sliding
            this.UpdateSlidePercentage();
        }
    }

    /// <summary>
    /// Override this function, use it in your derived class
    /// to access the slider's normalised percentage
    /// </summary>
    /// <remarks>
    /// Result could vary, if you are using multiple derived objects
    /// </remarks>
    public override void UpdateSlidePercentage()
    {
        this.SecurityWindow.UpdateCameraZoom(this.slidePercentage);
    }
}
