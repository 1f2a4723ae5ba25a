/*
 * Door that turns its pivot to 90 degrees about local Y to open and back to 0 to close, eased over
 * one second with LeanTween. A linked keypad that is locked blocks both ways.
 */
using UnityEngine;

public class DoorControl : AccessPoint
{
    public Keypad m_LinkedKeypad;
    public bool m_IsOpen;
    public GameObject m_PivotPoint;
    
    [ContextMenu("Open Door")]
    void OpenDoor()
    {
        ToggleDoor(true);
    }
    [ContextMenu("Close Door")]
    void CloseDoor()
    {
        ToggleDoor(false);
    }
    public bool IsLocked()
    {
        bool returnVal = false;
        if (m_LinkedKeypad != null)
            returnVal = m_LinkedKeypad.m_IsLocked;
        return returnVal;
    }
    public void ToggleDoor(bool _open)
    {
        if (IsLocked())
            return;

        // A request for the state the door is already in starts no tween.
        if (m_IsOpen == _open)
            return;

        m_IsOpen = _open;
        float rotateAmount = 90f;
        if (!_open)
            rotateAmount = 0f;

        LeanTween.rotateLocal(m_PivotPoint, new Vector3(0, rotateAmount), 1f).setEaseInOutQuad();
    }
}
