// Console command "netmap": lists and marks the connected network's devices (body still to come).
public class cmdNetMap : CommandProcess
{
    public void RevealDevices()
    {
    }

    public void RevealSpecificDevice(AccessPoint _point)
    {
    }
}
