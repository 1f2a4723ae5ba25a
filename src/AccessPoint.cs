/*
 * Base component for devices, holding a name, a device type, a hidden flag and a blueprint label.
 */
using UnityEngine;

public class AccessPoint : MonoBehaviour
{
    public string ObjectName;
    public DeviceType ObjectType;
    public bool isHidden;
    public BlueprintLabel m_BlueprintLabel;
    
    public virtual void Awake()
    {

    }
}
