using UnityEngine;

/// <summary>
/// The Event Trigger sets the pressed state, and the window receives it for this button's
/// direction.
/// </summary>
public class ButtonVertical_DroneControl : MonoBehaviour
{
    [SerializeField]
    private DroneCamWindow DroneWindow;

    [SerializeField]
    private DroneDirection m_Direction;

    public bool m_IsPressed;

    /// <summary>
    /// Used by the Event Trigger to pass-on its bool value
    /// </summary>
    public void ToggleButton(bool _toggle)
    {
        this.m_IsPressed = _toggle;
    }

    /// <summary>
    /// Additional member function to activate the behaviour immediately
    /// </summary>
    public void UpdateResponse()
    {
        // If my Direction is up
        if (m_Direction == DroneDirection.up)
        {
            DroneWindow.UpdateDroneUpwards(m_IsPressed);
        }
        else
        {
            // Any direction other than up is handled as downward.
            DroneWindow.UpdateDroneDownwards(m_IsPressed);
        }
    }
}
