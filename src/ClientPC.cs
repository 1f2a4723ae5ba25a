/*
 * Desktop device that links the OS_FileSystem on its own object back to itself.
 */
using UnityEngine;

public class ClientPC : AccessPoint
{
    OS_FileSystem FileSystem;

    public override void Awake()
    {
        base.Awake();
        ObjectType = DeviceType.Desktop;

        FileSystem = this.GetComponent<OS_FileSystem>();
        FileSystem.m_ClientPC = this;
    }
}
