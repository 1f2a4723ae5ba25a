/*
 * Device whose lock flag a linked DoorControl reads before it moves.
 */
using UnityEngine;

public class Keypad : AccessPoint
{
    public bool m_IsLocked;
}
