/// <summary>
/// Vertical direction a drone control button flies the drone.
/// </summary>
public enum DroneDirection
{
    up,
    down
}
