/// <summary>
/// Kinds of hackable device; an AccessPoint's ObjectType picks how access opens it.
/// </summary>
public enum DeviceType
{
    Desktop,
    Keypad,
    Camera,
    Phone,
    Vehicle
}
