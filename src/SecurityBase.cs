/*
 * Base for security checks, holding a protection type and a locked flag.
 */
using UnityEngine;

public class SecurityBase : MonoBehaviour
{
    public SecurityType ProtectionType;
    public bool isLocked;
}
