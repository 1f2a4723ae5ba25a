// Vertical direction a drone control button flies the drone.
public enum DroneDirection
{
    up,
    down
}
