/*
 * Every frame, it sends the thumbstick direction to the assigned drone window, including the zero
 * vector after release or before any drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Thumbstick_DroneControl : Thumbstick
{
    [SerializeField]
    private DroneCamWindow DroneWindow;

    void Update()
    {
        UpdateRotation();
    }

    public override void UpdateRotation()
    {
        if (DroneWindow)
        {
            DroneWindow.UpdateAngles(GetRotation());
        }
    }
}
