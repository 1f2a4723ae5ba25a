using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows a drone's camera feed and forwards the player's controls to that drone.
/// </summary>
public class DroneCamWindow : MonoBehaviour
{
    public RawImage CameraFeed;

    private Drone storedDrone;

    [SerializeField]
    private TextMeshProUGUI CameraTitle = null;

    //take the security drone camera and display it on the window.
    public void ProcessCamData(Drone securityDrone)
    {
        //start the camera
        storedDrone = securityDrone;
        CameraFeed.texture = securityDrone._camTexture;
        // Marks the drone as watched; nothing in this class sets it back to false.
        securityDrone.BeingViewed = true;

        //set the title of the camera
        CameraTitle.text = securityDrone.ObjectName.ToUpper();
    }

    //called from windows listener 
    public void UpdateAngles(Vector3 _angles)
    {
        // Every control call needs ProcessCamData to have run first, or storedDrone is null.
        storedDrone.SetAngles(_angles);
    }

    public void UpdateDroneHeight(float _normalisedHeight)
    {
        storedDrone.SetVerticalSpeed(_normalisedHeight);
    }

    public void UpdateDroneUpwards(bool isUp)
    {
        storedDrone.SetUpward(isUp);
    }

     public void UpdateDroneDownwards(bool isDown)
    {
        storedDrone.SetDownward(isDown);
    }

    /// <summary>
    /// Start reads storedDrone, so ProcessCamData has to be called in the frame this window is
    /// created, before Start runs.
    /// </summary>
    void Start()
    {
        Window _windowRef = GetComponentInParent<Window>();
        _windowRef.SetWindowTitle("Drone Viewer {" + storedDrone.ObjectName + "}");
    }
}
