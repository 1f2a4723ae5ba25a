using UnityEngine;
using UnityEngine.UI;

public class Slider_DroneControl : Slider
{
    [SerializeField]
    private DroneCamWindow DroneWindow;

    private void Update()
    {
        if (this.isSliding == true)
        {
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
        // Centres the range, so 0 sends -0.5, the middle sends 0 and 1 sends +0.5.
        DroneWindow.UpdateDroneHeight(this.slidePercentage - 0.5f);
    }
}
