/*
 * Shows one SecurityCamera's feed in a window. ProcessCamData stores the camera and fills in the
 * image and title, and later rotation and zoom calls are forwarded to that camera. ProcessCamData
 * must run before Start, because Start reads the stored camera's name for the window title.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SecurityCamWindow : MonoBehaviour
{
    public RawImage CameraFeed;
    SecurityCamera storedCamera;

    [SerializeField]
    private TextMeshProUGUI CameraTitle;

    public void ProcessCamData(SecurityCamera securityCamera)
    {
        storedCamera = securityCamera;
        CameraFeed.texture = storedCamera._camTexture;
        storedCamera.BeingViewed = true;

        //Setting some window values
        CameraTitle.text = securityCamera.ObjectName.ToUpper();
    }

    private void Start()
    {
        //Set the correct, customized window name
        Window myWindow = GetComponentInParent<Window>();

        myWindow.SetWindowTitle("Security Viewer {" + storedCamera.ObjectName + "}");
    }

    public void UpdateCameraAngles(Vector3 rotationAngle)
    {
        storedCamera.RotateCamera(rotationAngle);
    }

    public void UpdateCameraZoom(float zoomPercentage)
    {
        storedCamera.ZoomCamera(zoomPercentage);
    }
}
