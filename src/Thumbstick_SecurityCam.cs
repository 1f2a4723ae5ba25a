/*
 * Sends the direction to the security camera window only while dragging, so the zero direction set
 * at drag end is never passed on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Thumbstick_SecurityCam : Thumbstick
{
    [SerializeField]
    private SecurityCamWindow SecurityWindow;

    void Update()
    {
        if (isDragging) {
            UpdateRotation();
        }
    }

    public override void UpdateRotation()
    {
        if (SecurityWindow)
        {
            SecurityWindow.UpdateCameraAngles(GetRotation());
        }
    }
}
